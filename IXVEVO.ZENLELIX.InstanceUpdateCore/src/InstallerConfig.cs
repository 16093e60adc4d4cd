/*
 * Loads the installer configuration XML that sits one directory above the calling assembly's
 * folder and exposes selected product values from it. Initialize must run before the properties
 * return data: until a file has been deserialized, the backing object is null and every property
 * returns null. A failed load, such as a missing file or a parse error, is logged and leaves any
 * earlier loaded object in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using NLog;
using IXVEVO.XMLSchemaObjects.ZENLELIX;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    #region InstallerConfig Export 

    [Export(typeof(IInstallerConfig))]
    public class InstallerConfig : IInstallerConfig
    {
        #region constants
        /// <summary>
        /// Holds only the file name; Initialize combines it with the parent of the calling
        /// assembly's folder.
        /// </summary>
        const string RELATIVEINSTALLERCONFIGPATH = "InstallerConfig.xml";
        /// <summary>
        /// Compared with the upper-cased Name of each launch action item, so the match ignores
        /// case; for example, "Woobe Url" matches.
        /// </summary>
        const string WOOBEURLCFGLAUNCHACTIONITEMNAME = "WOOBE URL";
		#endregion constants

        #region class data
        private static readonly Logger m_logger = LogManager.GetLogger("InstanceUpdate.InstallerConfig");
        /// <summary>
        /// Null until Initialize deserializes a file, and replaced only by a non-null result, so a
        /// later failed load keeps the earlier data.
        /// </summary>
        private InstallerConfigXML m_installerConfigXml;
        #endregion class data

        #region public properties
        /// <summary>
        /// Initialize will load the InstallerConfig.xml file which is located in a sibling product media directory 
        /// </summary>
        public void Initialize ()
        {
            try 
            {
                // GetCallingAssembly gives the assembly of the method that called Initialize,
                // which need not be this one.
                string CurrentInstallationPath = Assembly.GetCallingAssembly().Location;
                // Takes the assembly's folder and then its parent; for example,
                // C:\Media\Updater\x.dll gives C:\Media\Updater and then C:\Media, so the file is
                // looked for at C:\Media\InstallerConfig.xml.
                string MediaPath = System.IO.Directory.GetParent(Path.GetDirectoryName(CurrentInstallationPath)).ToString();

                string InstallerConfigPath = Path.Combine(MediaPath, RELATIVEINSTALLERCONFIGPATH);
				
				if (File.Exists(InstallerConfigPath))
                {
                    m_logger.Info("InstallerConfig.xml was found at: {0}.", InstallerConfigPath);

                    XmlSerializer installerConfigXmlSerializer = new XmlSerializer(typeof(InstallerConfigXML));

                    using (System.IO.FileStream fileStream = File.OpenRead(InstallerConfigPath))
                    {
                        // A malformed file throws here, and the outer catch handles it.
                        InstallerConfigXML installerConfigTempXml = (InstallerConfigXML)installerConfigXmlSerializer.Deserialize(fileStream);
                        if (installerConfigTempXml != null)
                        {
                            m_installerConfigXml = installerConfigTempXml;
                        }
                        else
                        {
                            m_logger.Warn("InstallerConfig.xml could not be serialized.", InstallerConfigPath);
                        }
                    }
                }
                else
                {
                    m_logger.Warn("InstallerConfig.xml was not found at: {0}.", InstallerConfigPath);
                }
            }
            catch (Exception ex)
            {
                // Because of this catch, Initialize never throws; callers can only detect a
                // failure through properties that return null.
                m_logger.ErrorException("Initialize(), problem with InstallerConfig.xml file.", ex);
            }
        }


        public InstallerConfigXML InstallerConfigXml
        {
            get
            {
                return m_installerConfigXml;
            }
        }

        public string ProductName
        {
            get
            {
                if (m_installerConfigXml != null)
                {
                    return m_installerConfigXml.cfgProductInfo.ProgramGroupTitle;
                }
                return null;
            }
        }

        public List<string> ModelNameList
        {
            get
            {
                // Returns null rather than an empty list when nothing is loaded; otherwise it
                // holds one entry per Model element in file order, with duplicates kept.
                List<string> modelNames = null;
                if (m_installerConfigXml != null)
                {
                    modelNames = new List<string>();
                    foreach (cfgProductInfoModelsModel model in m_installerConfigXml.cfgProductInfo.Models.Model)
                    {
                        modelNames.Add(model.DeviceModelName);
                    }
                }
                
                return modelNames;
            }
        }

        public string InstanceId
        {
            get
            {
                if (m_installerConfigXml != null)
                {
                    return m_installerConfigXml.cfgProductInfo.InstanceID;
                }
                return null;
            }
        }

        public string InstanceVersion
        {
            get
            {
                if (m_installerConfigXml != null)
                {
                    return m_installerConfigXml.cfgProductInfo.InstanceVersion;
                }
                return null;
            }
        }

        public string InstanceDateCode
        {
            get
            {
                if (m_installerConfigXml != null)
                {
                    return m_installerConfigXml.cfgProductInfo.InstanceDateCode;
                }
                return null;
            }
        }

        public string WoobeUrl
        {
            get
            {
                // Each level is checked for null, so a file without product info or launch action
                // items yields null.
                if (m_installerConfigXml != null && m_installerConfigXml.cfgProductInfo != null && m_installerConfigXml.cfgProductInfo.ProductLaunchActionItems != null)
                {
                    cfgLaunchActionItem[] items = m_installerConfigXml.cfgProductInfo.ProductLaunchActionItems;
                    // Returns the first item named WOOBE URL, in any case, that has a non-empty
                    // URLDefault; matching items with an empty URLDefault are skipped, so if the
                    // first match is empty and the second holds a URL, the second one's URL is
                    // returned.
                    foreach(cfgLaunchActionItem item in items)
                    {
                        if (item.Name != null && item.Name.ToUpper() == WOOBEURLCFGLAUNCHACTIONITEMNAME)
                        {
                            if (!String.IsNullOrEmpty(item.URLDefault))
                            {
                                return item.URLDefault;
                            }
                        }
                    }
                }

                // Reached when nothing is loaded or no matching item has a URL.
                return null;
            }
        }
  

		#endregion public properties
    }
    #endregion InstallerConfig Export
}
