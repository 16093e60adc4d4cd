// Stand-in data: the file the web-services stand-in computes its answers from.
using System.IO;
using System.Xml.Serialization;

namespace WebServices
{
    /// <summary>
    /// Operating systems, languages and countries with their ids, and the packages on offer.
    /// </summary>
    [XmlRoot("Catalog")]
    public class CatalogData
    {
        [XmlElement("OperatingSystem")]
        public NamedId[] OperatingSystems;

        [XmlElement("Language")]
        public NamedId[] Languages;

        [XmlElement("Country")]
        public NamedId[] Countries;

        [XmlElement("Package")]
        public PackageData[] Packages;

        public static CatalogData Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (CatalogData)new XmlSerializer(typeof(CatalogData)).Deserialize(stream);
            }
        }
    }

    public class NamedId
    {
        [XmlAttribute]
        public int Id;

        [XmlAttribute]
        public string Name;
    }

    /// <summary>
    /// A package: its rule is built from the product attributes unless RuleScript gives the rule's
    /// text itself. File is the package file, relative to the data file's folder. BytesPerSecond,
    /// when above 0, serves the file at that speed.
    /// </summary>
    public class PackageData
    {
        [XmlAttribute] public int Id;
        [XmlAttribute] public string ContentType;
        [XmlAttribute] public int ContentId;
        [XmlAttribute] public string ProductName;
        [XmlAttribute] public string InstanceId;
        [XmlAttribute] public string Version;
        [XmlAttribute] public string Date;
        [XmlAttribute] public string File;
        [XmlAttribute] public int BytesPerSecond;

        [XmlElement("Model")]
        public string[] Models;

        public string RuleScript;
    }
}
