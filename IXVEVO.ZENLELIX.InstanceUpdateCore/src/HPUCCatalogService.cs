namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    namespace HPUCCatalogService {

        #region hpuc catalog service dataset classes
        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/PackageCatalog")]
        public partial class SystemIdType {

            /// <remarks/>
            public int OSId { get; set; }

            /// <remarks/>
            public int LanguageId { get; set; }

            /// <remarks/>
            public int CountryId { get; set; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/PackageCatalog")]
        public partial class CCatalog {

            /// <remarks/>
            public int Count { get; set; }

            /// <remarks/>
            public Package[] Packages { get; set; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/PackageCatalog")]
        public partial class Package {

            /// <remarks/>
            public int Id { get; set; }

            /// <remarks/>
            public Rule Rule { get; set; }

            /// <remarks/>
            public Content Content { get; set; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/PackageCatalog")]
        public partial class Rule {

            /// <remarks/>
            public string RuleScript { get; set; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/PackageCatalog")]
        public partial class Content {

            /// <remarks/>
            public string ContentId { get; set; }
        }
        #endregion
    }
}
