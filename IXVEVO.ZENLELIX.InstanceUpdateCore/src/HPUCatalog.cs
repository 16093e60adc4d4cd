using System;
using NLog;
using System.Collections.Generic;
using IXVEVO.ZENLELIX.InstanceUpdateCore.HPUCCatalogService;
using System.ComponentModel.Composition;
using Microsoft.Win32;
using System.Linq;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    /// <summary>
    /// Exported through MEF. The two [Import] fields are filled by the container after the
    /// constructor runs, so they are null until this object is composed.
    /// </summary>
    [Export(typeof(IHPUCatalog))]
    public class HPUCatalog : IHPUCatalog, IDisposable
    {
        private static readonly Logger m_logger = LogManager.GetLogger("InstanceUpdate.HPUCatalog");

        [Import]
        private IHPUCCatalogService m_catalogService;

        [Import]
        private IHPUFileTransferService m_fileTransferService;

        /// <summary>
        /// Reads language and region from the current thread's UI culture. For example, "de-DE"
        /// gives Language "de" and Country "DE". RegionInfo needs a specific culture name, so a
        /// neutral culture such as "de" would not get past this line.
        /// </summary>
        public HPUCatalog()
        {
            // get the UI Language
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Globalization.RegionInfo ri = new System.Globalization.RegionInfo(ci.Name);
            Language = ci.TwoLetterISOLanguageName;
            Country = ri.TwoLetterISORegionName;
            // OS stays empty when the registry key is absent. A missing ProductName value leaves
            // it null instead, because the cast of a null value yields null.
            OS = string.Empty;

            // get the OS
            using (RegistryKey windows = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion"))
            {
                if (windows != null)
                {
                    OS = (string) windows.GetValue("ProductName");
                }
            }
        }

       
        #region property Language
        public string Language { get; set; }
        #endregion property Language

        #region property Country
        public string Country { get; set; }
        #endregion property Country

        #region property OS
        public string OS { get; set; }
        #endregion property OS
                        
        /// <summary>
        /// GetCatalog method that calls the IXVEVO Updates Web Service for getting HPUC Package objects
        /// </summary>
        /// <returns>List of HPU Package objects</returns>
        public List<Package> GetHPUPackages(string contentTypeIds)
        {
            m_logger.Info("GetCatalog() Retrieving catalog");
            List<Package> packageList = new List<Package>();

            // make sure language, country and os are set 
            m_logger.Info("   HPU Language: {0}", this.Language);
            m_logger.Info("   HPU Country: {0}", this.Country);
            m_logger.Info("   HPU OS List: {0}", this.OS);
            m_logger.Info("   HPU ContentType IDs: {0}", contentTypeIds);

            // get language, OS and country codes
            SystemIdType systemIdType = GetSystemIdType(Language, Country, OS);
            // A null SystemIdType means the service could not map this language, country and OS to
            // ids, so no catalog request is made.
            if (systemIdType != null)
            {
                // get catalog from web service
                CCatalog catalog = GetCCatalog(systemIdType.LanguageId, systemIdType.CountryId, systemIdType.OSId, contentTypeIds);
                // Count, not the Packages array, decides whether packages are read, so Packages
                // must be non-null whenever Count is above zero.
                if (PackagesAvailable(catalog))
                {
                    m_logger.Info("GetHPUPackages(), package count = {0}", catalog.Count);

                    // convert array to list and return 
                    packageList = catalog.Packages.ToList<Package>();
                }
            }
            else
            {
                m_logger.Warn("GetHPUPackages(), could not retrieve SystemIdType object!");
            }
            
            return packageList;
        }

        /// <summary>
        /// Resolves the ids again with a service call on every use, then requests the package's
        /// download content in the resolved language. hpuPackage and its Content must be non-null.
        /// Returns an empty list, never null, when anything along the way is missing.
        /// </summary>
        public List<CatalogFileInfo> GetPackageFiles(Package hpuPackage)
        {
            m_logger.Info("GetPackageFiles(), Retrieving package file URLs");
            List<CatalogFileInfo> urlList = new List<CatalogFileInfo>();

            // get language, OS and country codes
            SystemIdType systemIdType = GetSystemIdType(Language, Country, OS);
            if (systemIdType != null)
            {
                // Get Download Content object
                HPUFileTransferService.DownloadContent downloadContent = GetDownloadContent(
                    hpuPackage.Content.ContentId, systemIdType.LanguageId);

                // make sure contents array is not null, before proceeding
                if (IsDownloadContentValid(downloadContent))
                {
                    // get Content objects from Download Content
                    foreach (HPUFileTransferService.Content content in downloadContent.Contents) 
                    {
                        m_logger.Info("GetPackageFiles(), Download Content ID: {0}, File Count: {1}", content.ContentId, content.FileCount);

                        // Content entries with a zero FileCount or no Files array are skipped
                        // without logging.
                        if (AreFilesAvailable(content)) // Content object has stuff we need
                        {
                            // get File URL list
                            foreach (HPUFileTransferService.File file in content.Files)
                            {
                                // FileSize arrives as text. Empty, negative or non-numeric text
                                // makes ulong.Parse throw, which ends the whole call.
                                ulong fileSize = ulong.Parse(file.FileSize);
                                urlList.Add(new CatalogFileInfo {FileLocation = file.FileLocation, FileSize =  fileSize, FileCheckSum=file.FileCheckSum });
                            }
                        }
                    }
                } 
            }
            else
            {
                m_logger.Info("GetPackageFiles(), Could not get SystemIdType from web service");
            }

            m_logger.Info("GetPackageFiles() Finished");
            return urlList;
        }
        private static bool PackagesAvailable(CCatalog catalog)
        {
            return (catalog != null && catalog.Count > 0);
        }


        private static bool IsDownloadContentValid(HPUFileTransferService.DownloadContent downloadContent)
        {
            return (downloadContent != null && downloadContent.Contents != null);
        }


        private static bool AreFilesAvailable(HPUFileTransferService.Content content)
        {
            return (content.FileCount > 0 && content.Files != null);
        }
        

        #region Command Pattern
        /// <summary>
        /// GetSystemIdType command
        /// </summary>
        /// <param name="language">language string</param>
        /// <param name="countryCode">country code string</param>
        /// <param name="os">os string</param>
        /// <returns>Language/Country/OS object which contains one id for each type COS, CL, COC</returns>
        private SystemIdType GetSystemIdType(string language, string countryCode, string os)
        {
            // The service takes OS first, then language and country, which is a different order
            // from this method's parameters.
            return m_catalogService.GetOSLanguageCountryId(os, language, countryCode);
        }


        /// <summary>
        /// GetCCatalog command
        /// </summary>
        /// <param name="language">language id</param>
        /// <param name="countryCode">country id</param>
        /// <param name="os">os id</param>
        /// <param name="contentTypeIds">comma-separated list of content type ids to request</param>
        /// <returns>A CCatalog object which contains a list of Package objects</returns>
        private CCatalog GetCCatalog(int language, int countryCode, int os, string contentTypeIds)
        {
            // Argument order again differs: OS id first. The fourth argument goes to the service's
            // ProductMasterOids parameter.
            return m_catalogService.GetCatalogByOid(os, language, countryCode, "0", contentTypeIds);
        }


        /// <summary>
        /// GetDownloadContent command
        /// </summary>
        /// <param name="contentId">content id string</param>
        /// <param name="languageId">language id</param>
        /// <returns>File transfer result list of objects</returns>
        private HPUFileTransferService.DownloadContent GetDownloadContent(string contentId, int languageId)
        {
            return m_fileTransferService.GetDownloadContent(contentId, languageId);
        }

#endregion Command Pattern


        #region IDisposable Members

        /// <summary>
        /// The null checks cover the case where composition never filled the imports.
        /// </summary>
        public void Dispose()
        {
            if (m_catalogService != null)
            {
                m_catalogService.Dispose();
            }
            
            if (m_fileTransferService != null)
            {
                m_fileTransferService.Dispose();
            }
        }

        #endregion
    }
}
