using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    /// <summary>
    /// The product on this media, as InstallerConfig.xml describes it. Nothing is downloaded: the
    /// install package is installer.exe in the media folder, the folder InstallerConfig.xml is read
    /// from (the parent of this assembly's folder).
    /// </summary>
    [Export("LocalCatalog", typeof(ICatalog))]
    public class LocalCatalog : ICatalog
    {
        const string INSTALLPACKAGENAME = "installer.exe";

        [Import]
        private IInstallerConfig m_installerConfig;

        /// <summary>
        /// Null until InstallerConfig.xml has been loaded.
        /// </summary>
        public ProductSupportInfo ProductInformation
        {
            get
            {
                if (m_installerConfig.InstallerConfigXml == null)
                {
                    return null;
                }

                DateTime date;
                DateTime.TryParse(m_installerConfig.InstanceDateCode, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                return new ProductSupportInfo
                {
                    Name = m_installerConfig.ProductName,
                    InstanceId = m_installerConfig.InstanceId,
                    Version = m_installerConfig.InstanceVersion,
                    Date = date,
                    ModelNames = m_installerConfig.ModelNameList,
                    WoobeLaunchUrl = m_installerConfig.WoobeUrl
                };
            }
        }

        public string InstallPackagePath
        {
            get
            {
                string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Path.Combine(Directory.GetParent(assemblyFolder).FullName, INSTALLPACKAGENAME);
            }
        }

        public string DownloadPackagePath
        {
            get { return null; }
        }

        /// <summary>
        /// The media's own package is not downloaded, so it has nothing to be checked against.
        /// </summary>
        public bool IsInstallPackageValid
        {
            get { return true; }
        }

        public void Dispose()
        {
        }
    }
}
