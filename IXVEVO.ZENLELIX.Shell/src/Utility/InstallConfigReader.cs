/*
 * Resolves the installer configuration file for the MEF-exported IInstallConfigReader: the name
 * comes from the InstallerConfigFileName app setting or falls back to InstallerConfig.xml, and
 * GetConfigFile then searches for it. SetInstallConfigFilename must run before GetConfigFile,
 * otherwise the property is null and the default name is returned.
 */
using System;
using System.ComponentModel.Composition;
using System.Configuration;
using System.IO;
using System.Reflection;
using NLog;

namespace IXVEVO.ZENLELIX.Shell.Utility {
    [Export(typeof(IInstallConfigReader))]
    public sealed class InstallConfigReader : IInstallConfigReader {

        #region File and Directory constants

        private const String DefaultFileName = "InstallerConfig.xml";
        private const string InstallerConfigFileNameSetting = "InstallerConfigFileName";
        #endregion

        #region CTOR
        [ImportingConstructor]
        public InstallConfigReader() {
            m_displayName = ToString();
        }
        #endregion

        #region Properties

        public String InstallConfigFileName { get; private set; }
        #endregion

        #region Public Methods

        public void SetInstallConfigFilename() {
            InstallConfigFileName = GetInstallConfigFileName() ?? DefaultFileName;
        }

        public String GetInstallConfigFileName() {
            return ConfigurationManager.AppSettings[InstallerConfigFileNameSetting];
        }

        /// <summary>
        /// Lookup order is the name as given (relative to the current directory), then the calling
        /// assembly's directory, then that directory's parent; if none exists the default name is
        /// returned. Example: "cfg.xml" with the caller in C:\app\bin tries cfg.xml,
        /// C:\app\bin\cfg.xml, then C:\app\cfg.xml.
        /// </summary>
        public String GetConfigFile() {

            var fileName = InstallConfigFileName;

            if (!String.IsNullOrEmpty(fileName)) {
                if (!File.Exists(fileName)) {
                    var path = Assembly.GetCallingAssembly().Location;
                    fileName = Path.Combine(Path.GetDirectoryName(path), fileName);
                    if (!File.Exists(fileName)) {
                        var parentPath = Directory.GetParent(Path.GetDirectoryName(fileName));
                        // At a drive root there is no parent, and the unverified path in the
                        // assembly directory is returned as it is.
                        if (parentPath != null) {
                            var newFilename = Path.Combine(parentPath.FullName, InstallConfigFileName);
                            if (File.Exists(newFilename)) {
                                fileName = newFilename;
                            }
                            else {
                                Log.Info("InstallConfigFileName not found - returning default name");
                                fileName = InstallConfigReader.DefaultFileName;
                            }
                        }
                    }
                }
                return fileName;
            }

            Log.Info("InstallConfigFileName not set - returning default name");
            return DefaultFileName;
        }
        #endregion

        #region LOGGING

        private static readonly Logger Log = LogManager.GetLogger("InstallConfigReader");
        String m_displayName;

        #endregion
    }
}
