/*
 * Wraps a generated file transfer web service proxy behind IHPUFileTransferService and exports it
 * for composition. The constructor builds the proxy and takes its endpoint from the
 * FileTransferServiceURL value of the HPUWebServices key under HKLM Software when that value is
 * non-empty. Initialize with a non-null URL overrides that endpoint afterwards. GetDownloadContent
 * forwards to the proxy unchanged, and Dispose waits up to two seconds for the proxy to report
 * that it is disposed.
 */
using System;
using IXVEVO.ZENLELIX.InstanceUpdateCore.HPUFileTransferService;
using NLog;
using System.Threading;
using Microsoft.Win32;
using System.ComponentModel.Composition;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    /// <summary>
    /// synchronous web service adapter class
    ///
    /// Also see <see cref="HPUCatalog"/> for the high level control using HPU Catalog services.
    /// </summary>
    /// 
    [Export(typeof(IHPUFileTransferService))]
    public class HPUFileTransferServiceAdapter : IHPUFileTransferService, IDisposable
    {
         /// <summary>
         /// Its Url property selects the endpoint: the constructor sets it from the registry, and
         /// Initialize may replace it.
         /// </summary>
         private FileTransferService m_fileTransferService;
         private static readonly Logger m_logger = LogManager.GetLogger("InstanceUpdate.HPUFileTransferServiceAdapter");

        #region constructor
        
        public HPUFileTransferServiceAdapter()
        {
            m_fileTransferService = new FileTransferService();

            // Any exception while reading the registry is logged as an error, and the object is
            // still constructed.
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\MellaDor\HPUWebServices"))
                {
                    if (key != null)
                    {
                        string url = (string)key.GetValue("FileTransferServiceURL");
                        if (!String.IsNullOrEmpty(url))
                        {
                            m_fileTransferService.Url = url;
                            m_logger.Info("using file transfer service URL in registry: {0}", url);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("HPUFileTransferServiceAdapter exception", e);
            }
        }
        #endregion constructor


        #region initializer
        public void Initialize (string url)
        {
            // An empty string passes this check and replaces the endpoint.
            if (url != null)
            {
                m_fileTransferService.Url = url;
                m_logger.Info("using file transfer service URL from parameter: {0}", url);
            }
        }
        #endregion initializer


        #region methods

        #region Download Content
        /// <summary>
        /// GetDownloadContent method
        /// </summary>
        /// <param name="ContentIds">Comma-separated list of Content ids</param>
        /// <param name="LanguageId">Language Id</param>
        /// <returns>DownloadContent object</returns>
        public DownloadContent GetDownloadContent(string ContentIds, int LanguageId)
        {
            // Arguments and result pass through unchanged, and exceptions from the service
            // propagate to the caller.
            return m_fileTransferService.GetDownloadContent(ContentIds, LanguageId);
        }
        #endregion Download Content

        #endregion methods

        #region IDisposable Members
        public void Dispose()
        {
            try
            {
                if (m_fileTransferService != null)
                {
                    // Subscribing before calling Dispose means a Disposed event raised
                    // synchronously is not missed.
                    ManualResetEvent evtDisposedComplete = new ManualResetEvent(false);
                    m_fileTransferService.Disposed += (s, e) => { evtDisposedComplete.Set(); };
                    m_fileTransferService.Dispose();
                    // The WaitOne result is ignored, so after 2000 ms the method goes on and
                    // closes the event either way.
                    evtDisposedComplete.WaitOne(2000); // wait for up to 2 seconds
                    evtDisposedComplete.Close();
                }
            }
            catch (Exception e)
            {
                // The warning carries both the message text and the exception itself, and nothing
                // is rethrown.
                m_logger.WarnException("Could not dispose HPUFileTransferServiceAdapter object: " + e.Message, e);
            }
        }
        #endregion
    }
}
