// Stand-in wire types: the SOAP request and response bodies of the two web services, in the
// element names and namespaces their clients use.
using System.Xml.Serialization;

namespace WebServices
{
    static class Ns
    {
        public const string Catalog = "http://services.example/ediags/PackageCatalog";
        public const string Transfer = "http://services.example/ediags/FileTransfer";
    }

    [XmlRoot("GetOSLanguageCountryId", Namespace = Ns.Catalog), XmlType(Namespace = Ns.Catalog)]
    public class GetOSLanguageCountryIdRequest
    {
        public string OS;
        public string Language;
        public string Country;
    }

    [XmlRoot("GetOSLanguageCountryIdResponse", Namespace = Ns.Catalog), XmlType(Namespace = Ns.Catalog)]
    public class GetOSLanguageCountryIdResponse
    {
        [XmlElement(IsNullable = true)]
        public SystemIdType GetOSLanguageCountryIdResult;
    }

    [XmlType(Namespace = Ns.Catalog)]
    public class SystemIdType
    {
        public int OSId;
        public int LanguageId;
        public int CountryId;
    }

    [XmlRoot("GetCatalogByOid", Namespace = Ns.Catalog), XmlType(Namespace = Ns.Catalog)]
    public class GetCatalogByOidRequest
    {
        public int OS;
        public int Language;
        public int Country;
        public string ProductMasterOids;
        public string ContentTypes;
    }

    [XmlRoot("GetCatalogByOidResponse", Namespace = Ns.Catalog), XmlType(Namespace = Ns.Catalog)]
    public class GetCatalogByOidResponse
    {
        [XmlElement(IsNullable = true)]
        public CCatalog GetCatalogByOidResult;
    }

    [XmlType(Namespace = Ns.Catalog)]
    public class CCatalog
    {
        public int Count;
        public Package[] Packages;
    }

    [XmlType(Namespace = Ns.Catalog)]
    public class Package
    {
        public int Id;
        public Rule Rule;
        public PackageContent Content;
    }

    [XmlType(Namespace = Ns.Catalog)]
    public class Rule
    {
        public string RuleScript;
    }

    [XmlType("Content", Namespace = Ns.Catalog)]
    public class PackageContent
    {
        public string ContentId;
    }

    [XmlRoot("GetDownloadContent", Namespace = Ns.Transfer), XmlType(Namespace = Ns.Transfer)]
    public class GetDownloadContentRequest
    {
        public string ContentIds;
        public int LanguageId;
    }

    [XmlRoot("GetDownloadContentResponse", Namespace = Ns.Transfer), XmlType(Namespace = Ns.Transfer)]
    public class GetDownloadContentResponse
    {
        [XmlElement(Namespace = Ns.Catalog, IsNullable = true)]
        public DownloadContent GetDownloadContentResult;
    }

    [XmlType(Namespace = Ns.Catalog)]
    public class DownloadContent
    {
        public string Error;
        public int Count;
        public DownloadFiles[] Contents;
    }

    [XmlType("Content", Namespace = Ns.Catalog)]
    public class DownloadFiles
    {
        public int ContentId;
        public int FileCount;
        public DownloadFile[] Files;
    }

    [XmlType("File", Namespace = Ns.Catalog)]
    public class DownloadFile
    {
        public string FileSize;
        public string FileLocation;
        public string FileCheckSum;
    }
}
