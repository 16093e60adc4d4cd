using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NLog;
using IXVEVO.XMLSchemaObjects.ZENLELIX;


namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    // Would prefer long term if this were an abstract class, but need a good way to import/export both interfaces + abstract classes
    public interface IInstallerConfig
    {

        void Initialize();

        InstallerConfigXML InstallerConfigXml
        {
            get;
        }

        string ProductName
        {
            get;
        }

        List<string> ModelNameList
        {
            get;
        }

        string InstanceId
        {
            get;
        }

        string InstanceVersion
        {
            get;
        }

        string InstanceDateCode
        {
            get;
        }

        string WoobeUrl
        {
            get;
        }
    }
}
