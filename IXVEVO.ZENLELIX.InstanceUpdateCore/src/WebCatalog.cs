using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;


namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    [Export("WebCatalog", typeof(ICatalog))]
    public class WebCatalog : ICatalog
    {
        private static readonly NLog.Logger m_logger =
            NLog.LogManager.GetLogger("InstanceUpdate.WebCatalog");
        private CatalogFileInfo m_fileInfo;
        
        [Import]
        private IHPUCatalog m_hpuCatalog;

        [Import]
        private IInstallerConfig m_installerConfig;
        
        #region ICatalog Members
        
        /// <summary>
        /// This method gets the meta-data for the most recent support download for this product.  If there are no
        /// available new updates it will return null.
        /// 
        /// Browses all available packages and picks the most recent one (based on version).
        /// </summary>
        public ProductSupportInfo ProductInformation
        {
            get
            {
                ProductSupportInfo productInfo = null;

                // Get a list of HPU packages (for our base) from the HPUC service
                List<HPUCCatalogService.Package> hpuPackages = m_hpuCatalog.GetHPUPackages("23001");

                // Ensure we got some packages back from the service call
                if (PackagesAvailable(hpuPackages))
                {
                    string hpuPackageRuleScript;
                    WebInstallUpdate webInstallUpdate;

                    // Go through each of our packages and pick the latest support web catalog package (if any)
                    foreach (HPUCCatalogService.Package hpuPackage in hpuPackages)
                    {
                        // Ensure the rule packageis valid before trying to deal with it, IXVEVO could return us anything
                        if (IsRuleScriptValid(hpuPackage))
                        {
                            // If the hpu package rule is valid decode it to start processing
                            hpuPackageRuleScript = DecodeHpuRuleScript(hpuPackage.Rule.RuleScript);

                            // Check if the package for us or for some other product on the system
                            if (IsPackageForCurrentProduct(m_installerConfig.ProductName, hpuPackageRuleScript, out webInstallUpdate) 
                                // also check if its a new or an old package, if its an old package skip
                                && IsPackageNewer(productInfo, webInstallUpdate))
                            {
                                m_logger.Info("Package {0} IS valid for {1}", hpuPackage.Id, m_installerConfig.ProductName);

                                // Grab the product meta-data from the web install Package
                                productInfo = GetProductInfo(webInstallUpdate);
                                if (productInfo == null)
                                {
                                    m_logger.Warn("   productInfo is null!");
                                }

                                // Now get the files for this HPU package
                                List<CatalogFileInfo> fileInfoList = m_hpuCatalog.GetPackageFiles(hpuPackage);

                                // Ensure we are only getting one file in return
                                if (IsFileInfoFound(fileInfoList) &&
                                    !HasPackageAlreadyBeenDownloaded(fileInfoList[0]))
                                {
                                    m_logger.Info("New Package found for {0}", m_installerConfig.ProductName);

                                    m_fileInfo = fileInfoList[0];

                                    // Store the packageSize
                                    if (productInfo != null)
                                    {
                                        productInfo.PackageSize = fileInfoList[0].FileSize;
                                    }
                                }
                                else
                                {
                                    m_logger.Info("Reusing existing package for {0}", m_installerConfig.ProductName);
                                    m_fileInfo = null;
                                }
                            }
                            else
                            {
                                m_logger.Warn("Package {0} was not valid for {1}", hpuPackage.Id, m_installerConfig.ProductName);
                            }
                        }
                    }
                } // if no packages are none we can't do anything
                else
                {
                    m_logger.Warn("No packages found");
                }

                // Return any product meta-data we have, if null no new support updates are available
                return productInfo;
            }
        }

        /// <summary>
        /// Determines if a version of package SoftSKU newer thanthe given Old SoftSKU
        /// </summary>
        /// <param name="oldProductInfo">Old SoftSKU to compare to</param>
        /// <param name="webInstallUpdate">New SoftSKU</param>
        /// <returns>True if new SoftSKU is newer than Old SoftSKU</returns>
        private bool IsPackageNewer(ProductSupportInfo oldProductInfo, WebInstallUpdate webInstallUpdate)
        {
            // If no older versions, any should be newer
            if (oldProductInfo == null)
            {
                return true;
            }

            var itIsNewer = false;

            // Grab the product meta-data from the web install Package
            ProductSupportInfo productInfo = GetProductInfo(webInstallUpdate);

            // If a version is given and its newer than the current version return it
            if (productInfo != null && !String.IsNullOrEmpty(productInfo.Version))
            {
                Version newVersionNumber;
                Version oldVersionNumber;

                // A version that does not parse is never newer; any version is newer than an old
                // one that does not parse (or is missing).
                if (Version.TryParse(productInfo.Version, out newVersionNumber) &&
                    (!Version.TryParse(oldProductInfo.Version, out oldVersionNumber) || newVersionNumber.CompareTo(oldVersionNumber) > 0))
                {
                    itIsNewer = true;
                }
            }

            return itIsNewer;
        }

        public string DownloadPackagePath
        {
            get
            {
                if (m_fileInfo != null)
                {
                    return m_fileInfo.FileLocation;
                }

                // No new updates available
                return null;
            }
        }

        /// <summary>
        /// True unless a package was to be downloaded and the file at InstallPackagePath does not
        /// have the MD5 check sum the catalog gives for it. A catalog without a check sum is trusted.
        /// </summary>
        public bool IsInstallPackageValid
        {
            get
            {
                return m_fileInfo == null || String.IsNullOrEmpty(m_fileInfo.FileCheckSum) || HasPackageAlreadyBeenDownloaded(m_fileInfo);
            }
        }

        public string InstallPackagePath
        {
            get
            {
                String rootTempFolder = Path.Combine(Path.GetTempPath(), "InstanceUpdate");
                String productTempFolder = Path.Combine(rootTempFolder, m_installerConfig.ProductName);

                // Note that creating the folder means we always know it exists
                if (!Directory.Exists(productTempFolder))
                {
                    Directory.CreateDirectory(productTempFolder);
                }

                // Note also that extensions for installs are silly, unless the exe creator really messed up...
                return Path.Combine(productTempFolder, "installer.exe");
            }
        }
        #endregion

        /// <summary>
        /// Decodes any Rule Script content that IXVEVO uses custom coding for
        /// </summary>
        /// <param name="ruleScript"></param>
        /// <returns></returns>
        private string DecodeHpuRuleScript(string ruleScript)
        {
            string output = null;

            string ruleAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz!.";
            char[] ruleScriptChars = ruleScript.ToCharArray();
            
            for (int i = 0; i < ruleScript.Length; i += 4)
            {
                int decoded = ruleAlphabet.IndexOf(ruleScriptChars[i]) << 2;
                decoded = decoded | ((ruleAlphabet.IndexOf(ruleScriptChars[i + 1]) & 48) >> 4);
                output = (output + ((char)decoded));
                decoded = (ruleAlphabet.IndexOf(ruleScriptChars[i + 1]) & 15) << 4;
                decoded = decoded | ((ruleAlphabet.IndexOf(ruleScriptChars[i + 2]) & 60) >> 2);
                output = (output + ((char)decoded));
                decoded = (ruleAlphabet.IndexOf(ruleScriptChars[i + 2]) & 3) << 6;
                decoded = decoded | (ruleAlphabet.IndexOf(ruleScriptChars[i + 3]));
                output = (output + ((char)decoded));
            }

            return output;
        }
        
        /// <summary>
        /// Determines if any packages were found
        /// </summary>
        /// <param name="hpuPackages"></param>
        /// <returns></returns>
        private bool PackagesAvailable(List<HPUCCatalogService.Package> hpuPackages)
        {
            return (hpuPackages != null && hpuPackages.Count > 0);
        }

        /// <summary>
        /// Determine if any file information was found for this package
        /// </summary>
        /// <param name="fileInfoList"></param>
        /// <returns></returns>
        private bool IsFileInfoFound(List<CatalogFileInfo> fileInfoList)
        {
            return (fileInfoList != null && fileInfoList.Count == 1);
        }

        /// <summary>
        /// Determines if the HPUC package parsed is valid and if its rule script has content
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        private bool IsRuleScriptValid(HPUCCatalogService.Package package)
        {
            return (package.Rule != null && !String.IsNullOrEmpty(package.Rule.RuleScript));
        }

        /// <summary>
        /// Determines if the rule is valid and thus which product the web install package is for, returns the
        /// WebInstallUpdate with meta-data about the installation package on the web catalog if found valid, otherwise
        /// this will return null
        /// </summary>
        /// <param name="productName">What product to find a valid support package for</param>
        /// <param name="ruleScript">Decoded HPUC Package ruleScript string</param>
        /// <param name="webInstallUpdate"></param>
        /// <returns></returns>
        private bool IsPackageForCurrentProduct(string productName, string ruleScript, out WebInstallUpdate webInstallUpdate)
        {
            // Track if we got weebInstallUpdate meta-data from the rule or not
            var webInstallUpdateFound = false;

            webInstallUpdate = null;

            try
            {
                // Read the rule script as another XML file since it defines the meta-data about the HPUC package
                MemoryStream memRuleScriptStream = new MemoryStream(Encoding.UTF8.GetBytes(ruleScript));

                // The rule script comes from the web, so DTDs and external resources are not allowed
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;

                // Since its XML use the built in parser to take out a class/structure copy so we can verify some elements
                // in code instead of Xpath XML schema records
                XmlSerializer deserializer = new XmlSerializer(typeof(WebInstallUpdate));

                using (XmlReader ruleScriptReader = XmlReader.Create(memRuleScriptStream, readerSettings))
                {
                    webInstallUpdate = (WebInstallUpdate)deserializer.Deserialize(ruleScriptReader);
                }

                // Verify that the product name matches
                if (webInstallUpdate.ProductName.Equals(productName))
                {
                    m_logger.Info("IsPackageForCurrentProduct(), rule XML file parsed and serialized for {0}", productName);
                    webInstallUpdateFound = true;
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("IsPackageForCurrentProduct(), problem with rule XML file", e);
            }

            return webInstallUpdateFound;
        }

        /// <summary>
        /// Determine if the package has already been downloaded by looking at the existing MD5CheckSum of the download
        /// package and comparing it with the downloaded support package. If they match the package has been downloaded
        /// and can be installed.  If they do not match the existing package is outdated and the new package should be
        /// downloaded.  In either case, a new package is not available for download
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        private bool HasPackageAlreadyBeenDownloaded(CatalogFileInfo fileInfo)
        {
            bool downloadedPackageExists = false;

            try
            {
                if (fileInfo != null && File.Exists(InstallPackagePath))
                {
                    // A previously downloaded package exists, verify that the md5 check sums are different
                    using (MD5 md5 = new MD5CryptoServiceProvider())
                    {
                        using (FileStream fileStream = File.OpenRead(InstallPackagePath))
                        {
                            byte[] hash = md5.ComputeHash(fileStream);
                            String installPackageMd5Hash = ByteArrayToString(hash);

                            // existing package meta-data does not have md5 hash information so we have to trust it
                            if (!String.IsNullOrEmpty(fileInfo.FileCheckSum))
                            {
                                m_logger.Info(String.Format("MD5 hash from existing file: [{0}], computed MD5 hash: [{1}].",
                                    fileInfo.FileCheckSum, installPackageMd5Hash));

                                if (String.Compare(fileInfo.FileCheckSum, installPackageMd5Hash, true) != 0)
                                {
                                    m_logger.Info("MD5 hash mismatch. New package available for download.");
                                    // Leave as false, above file exists but hash is different so download new package
                                }
                                else
                                {
                                    m_logger.Info("MD5 values match. Package has already been downloaded and is ready for execution.");
                                    downloadedPackageExists = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                m_logger.ErrorException("Exception obtaining MD5 information", excp);
            }

            return downloadedPackageExists;
        }

        /// <summary>
        /// Get the web install package meta-data
        /// </summary>
        /// <param name="webInstallUpdate"></param>
        /// <returns></returns>
        private ProductSupportInfo GetProductInfo(WebInstallUpdate webInstallUpdate)
        {
            ProductSupportInfo productInfo = null;

            if (webInstallUpdate != null)
            {
                productInfo = new ProductSupportInfo();
                productInfo.InstanceId = webInstallUpdate.ProductInstanceId;
                productInfo.Name = webInstallUpdate.ProductName;

                if (webInstallUpdate.PackageVersion != null)
                {
                    productInfo.Date = webInstallUpdate.PackageVersion.DateCode;
                    productInfo.Version = webInstallUpdate.PackageVersion.Version;
                }

                // Take a copy of the model names
                if (webInstallUpdate.ProductModels != null && webInstallUpdate.ProductModels.Length > 0)
                {
                    productInfo.ModelNames = new List<String>();

                    foreach (Model model in webInstallUpdate.ProductModels)
                    {
                        productInfo.ModelNames.Add(model.Name);
                    }
                }
            }
            else
            {
                m_logger.Warn("GetProductInfo(), webInstallUpdate parameter is null, returning null");
            }

            return productInfo;
        }

        /// <summary>
        /// Converts a computed md5 hash into a hex string so it can be used for comparisons
        /// </summary>
        /// <param name="arrInput"></param>
        /// <returns></returns>
        private string ByteArrayToString(byte[] arrInput)
        {
            int i;
            StringBuilder sOutput = new StringBuilder(arrInput.Length);
            for (i = 0; i < arrInput.Length; i++)
            {
                sOutput.Append(arrInput[i].ToString("X2"));
            }
            return sOutput.ToString();
        }

        public void Dispose()
        {
            if (m_hpuCatalog != null)
            {
                m_hpuCatalog.Dispose();
            }
        }
    }

    // IXVEVO package meta-data structures from the rule script
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14")]
    [XmlRoot(Namespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14", IsNullable = false)]
    public partial class WebInstallUpdate
    {
        private PackageVersion packageVersionField;
        private string productNameField;
        private string productInstanceIdField;
        private Model[] productModelsField;

        public PackageVersion PackageVersion
        {
            get { return this.packageVersionField; }
            set { this.packageVersionField = value; }
        }

        public string ProductName
        {
            get { return this.productNameField; }
            set { this.productNameField = value; }
        }

        public string ProductInstanceId
        {
            get { return this.productInstanceIdField; }
            set { this.productInstanceIdField = value; }
        }

        [System.Xml.Serialization.XmlArrayItem(IsNullable = false)]
        public Model[] ProductModels
        {
            get { return this.productModelsField; }
            set { this.productModelsField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14", IsNullable = false)]
    public partial class PackageVersion
    {
        private string versionField;
        private System.DateTime dateCodeField;

        public string Version
        {
            get { return this.versionField; }
            set { this.versionField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DateCode
        {
            get { return this.dateCodeField; }
            set { this.dateCodeField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14", IsNullable = false)]
    public partial class Model
    {
        private string nameField;
        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14", IsNullable = false)]
    public partial class ProductModels
    {
        private Model[] modelField;

        [System.Xml.Serialization.XmlElementAttribute("Model")]
        public Model[] Model
        {
            get { return this.modelField; }
            set { this.modelField = value; }
        }
    }
}
