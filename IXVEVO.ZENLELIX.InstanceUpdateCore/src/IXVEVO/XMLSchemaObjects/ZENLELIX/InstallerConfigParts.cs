namespace IXVEVO.XMLSchemaObjects.ZENLELIX {

    // Schema types that InstallerConfigXML and cfgProductInfo name. Only what the product reads
    // has members; the others keep their place in the document and are otherwise skipped.

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class cfgProductInfoModels {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Model")]
        public cfgProductInfoModelsModel[] Model { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class cfgProductInfoModelsModel {

        /// <remarks/>
        public string DeviceModelName { get; set; }
    }

    /// <remarks/>
    public class cfgInstallationInfo { }

    /// <remarks/>
    public class cfgLocalizationLanguageType { }

    /// <remarks/>
    public class cfgNavPageItem { }

    /// <remarks/>
    public class cfgSystemConditionItems { }

    /// <remarks/>
    public class cfgSystemCheckConditions { }

    /// <remarks/>
    public class cfgConnectionItem { }

    /// <remarks/>
    public class cfgPDUEngineItem { }

    /// <remarks/>
    public class cfgPDUItem { }

    /// <remarks/>
    public class cfgWirelessCommunicationModel { }

    /// <remarks/>
    public class cfgDeviceCommunicationObjects { }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class cfgProductInfoFinishEventName { }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class cfgProductInfoPostInstallManagerLaunchActionItems { }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class cfgProductInfoWebServicesOptInSupport { }
}
