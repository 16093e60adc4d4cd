using System.Xml.Serialization;

namespace IXVEVO.XMLSchemaObjects.ZENLELIX
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(
       Namespace="", IsNullable=false)]
    public enum cfgDeviceConnectionType {
	    USB,
	    WiredNetwork,
	    WirelessNetwork,
    }
}
