using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml.Linq;
using NLog;
using System.ComponentModel.Composition;
using System.Linq;
using IXVEVO.ZENLELIX.Contracts;
using IXVEVO.ZENLELIX.Localization;

namespace IXVEVO.ZENLELIX.Shell.Utility
{
    [Export(typeof(IUtility))]
    sealed class Utility : IUtility
    {
        #region CTOR

        [ImportingConstructor]
        public Utility(IInstallConfigReader installConfigReader)
        {
            m_installConfigReader = installConfigReader;
            m_displayName = ToString();
        }
        #endregion

        #region Command Line

        /// <summary>
        /// get command line options
        /// </summary>
        public void GetCommandLineArgs()
        {
            // Only CommandLineArgsRaw is set here, so CommandLineArgs stays null and later calls
            // rebuild the raw string.
            if (App.CommandLineArgs == null)
            {
                //c:\<path>\zenlelix_source\source\cui-shell\zenlelix-windows\zenlelix-installer.exe" -mset -remotelog -additionalfeatures:CSIWARRANTY
                //Environment.CommandLine return whole command line string.  Place into			
                var rawCmdLine = Environment.CommandLine;
                //Remove "c:\<path>\zenlelix_source\source\cui-shell\zenlelix-windows\zenlelix-installer.exe" from string should over charater length 255 in cmd
                App.CommandLineArgsRaw = rawCmdLine.Replace(Environment.GetCommandLineArgs()[0], "");
                // The quotes around the exe path remain after Replace. Example:
                // "\"C:\app\zenlelix.exe\" -mset" becomes "\"\" -mset", then "-mset".
                App.CommandLineArgsRaw = App.CommandLineArgsRaw.TrimStart(new char[] { '"', ' ' });
            }
        }
        #endregion

        #region File Action Methods

        /// <summary>
        /// read InstallConfig.xml install configuration
        /// </summary>
        /// <returns></returns>
        public String GetInstallConfigInfo()
        {
            try
            {
                //name and location of zenlelix-installerconfig file
                //C:\<path>\zenlelix_source\source\sampleapp\installerConfig.xml
                m_installConfigReader.SetInstallConfigFilename();

                //Encapsulate Xml.Linq namespace and object in a new object
                var xDoc = XDocument.Load(m_installConfigReader.GetConfigFile());

                // Only the first cfgProductInfo element counts. If there is none, First throws
                // InvalidOperationException, which is not caught here.
                var config = from installconfig
                             in xDoc.Descendants("cfgProductInfo")

                             // Query with null checks to satisify FxCop (CA1806)
                             let productTitle = installconfig.Element("Title")

                             select productTitle == null || productTitle.Value.Equals(string.Empty)
                                        ? ResourceManagerService.GetResourceString("UIStrings", "strTitle")
                                        : productTitle.Value;


                return config.First();
            }
            catch (FileNotFoundException fe)
            {
                Log.Info("{0} ---> File not found: {1}, {2}", m_displayName, m_installConfigReader.InstallConfigFileName, fe.Message);
                return ResourceManagerService.GetResourceString("UIStrings", "strTitle");
            }
        }

        #endregion

        #region Commandline 

        public StringDictionary ParseCmdLine(string[] args)
        {

            var dictionary = new StringDictionary();

            // Null args yield one entry, "0" mapped to "0", rather than an empty dictionary.
            if (args == null)
            {
                dictionary.Add("0", "0");
                return dictionary;
            }

            // Arguments not starting with - or / are ignored. A repeated key makes Add throw
            // ArgumentException.
            foreach (var arg in args.Where(arg => arg.StartsWith("-") || arg.StartsWith("/")))
            {
                Log.Info("{0} ---> Commandline option ---> {1}", m_displayName, arg);
                if (arg.Contains("="))
                {
                    // The key drops the prefix and the value is lowercased. Example: "-lang= EN"
                    // gives key "lang", value "en". StringDictionary stores keys in lowercase.
                    var key = arg.Substring(1, arg.IndexOf("=") - 1);
                    var value = arg.Substring(arg.IndexOf("=") + 1).Trim().ToLowerInvariant();
                    dictionary.Add(key, value);
                }
                else
                {
                    // do this only for -remotelog, -mset for backwards compatibility.
                    var key = arg.Trim().ToLowerInvariant();
                    var value = arg.Trim();
                    dictionary.Add(key, value);
                }
            }
            return dictionary;
        }

        #endregion

        #region LOGGING

        private static readonly Logger Log = LogManager.GetLogger("Utility");
        private readonly IInstallConfigReader m_installConfigReader;
        private readonly String m_displayName;
        #endregion
    }
}
