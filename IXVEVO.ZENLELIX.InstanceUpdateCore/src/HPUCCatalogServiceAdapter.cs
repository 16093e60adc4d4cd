/*
 * Wraps a generated catalog web service proxy so that callers get blocking calls with an endpoint
 * they can configure. The constructor creates the proxy and, when the HPUWebServices key under
 * HKLM Software holds a non-empty CatalogServiceURL value, points the proxy at it. A later
 * Initialize call with a non-null URL replaces that endpoint, so the last assignment wins. Both
 * query methods pass their arguments straight through to the proxy, and Dispose waits briefly for
 * the proxy's Disposed event before it returns.
 */
using System;
using IXVEVO.ZENLELIX.InstanceUpdateCore.HPUCCatalogService;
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
    [Export(typeof(IHPUCCatalogService))]
    public class HPUCCatalogServiceAdapter : IHPUCCatalogService, IDisposable
    {
         /// <summary>
         /// Created in the constructor and used by every call; its Url decides which endpoint the
         /// queries reach.
         /// </summary>
         private CCatalogService m_catalogService;
         private static readonly Logger m_logger = LogManager.GetLogger("InstanceUpdate.HPUCCatalogServiceAdapter");

        #region constructor
        
        public HPUCCatalogServiceAdapter()
        {
            m_catalogService = new CCatalogService();

            // A failure while reading the registry is logged and swallowed, and the proxy keeps
            // the endpoint it was built with.
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\MellaDor\HPUWebServices"))
                {
                    if (key != null)
                    {
                        string url = (string)key.GetValue("CatalogServiceURL");
                        // A missing or empty value keeps the proxy's built-in URL.
                        if (!String.IsNullOrEmpty(url))
                        {
                            m_catalogService.Url = url;
                            m_logger.Info("using catalog service URL in registry: {0}", url);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("HPUCCatalogServiceAdapter exception", e);
            }
        }

        #endregion constructor


        #region initializer
        public void Initialize(string url)
        {
            // Only null is ignored; an empty string is still assigned as the URL.
            if (url != null)
            {
                m_catalogService.Url = url;
                m_logger.Info("using catalog service URL from parameter: {0}", url);
            }
        }
        #endregion initializer


        #region methods

        #region OS Language Country Id
        /// <summary>
        /// GetOSLanguageCountryId method
        /// </summary>
        /// <param name="OS">Comma-separated list of operating systems</param>
        /// <param name="Language">Language</param>
        /// <param name="Country">Country</param>
        /// <returns>SystemIdType object</returns>
        public SystemIdType GetOSLanguageCountryId(string OS, string Language, string Country)
        {
            // Nothing is checked or caught here, so any exception from the service call reaches
            // the caller.
            return m_catalogService.GetOSLanguageCountryId(OS, Language, Country);
        }
        #endregion OS Language Country Id
        
        #region Catalog By Oid
        /// <summary>
        /// GetCatalogByOid method
        /// </summary>
        /// <param name="OS">Operating system</param>
        /// <param name="Language">Language</param>
        /// <param name="Country">Country</param>
        /// <param name="ProductMasterOids">Product Master Oids String</param>
        /// <returns>CCatalog object</returns>
        public CCatalog GetCatalogByOid(int OS, int Language, int Country, string ProductMasterOids, string ContentTypes)
        {
            return m_catalogService.GetCatalogByOid(OS, Language, Country, ProductMasterOids, ContentTypes);
        }
        #endregion Catalog By Oid

        #endregion methods

        #region IDisposable Members
        public void Dispose()
        {
            try
            {
                if (m_catalogService != null)
                {
                    // The handler is attached before Dispose is called, so a Disposed event raised
                    // during that call still sets the event.
                    ManualResetEvent evtDisposedComplete = new ManualResetEvent(false);
                    m_catalogService.Disposed += (s, e) => { evtDisposedComplete.Set(); };
                    m_catalogService.Dispose();
                    // The wait is bounded at 2000 ms and its result is not checked; the event is
                    // closed either way.
                    evtDisposedComplete.WaitOne(2000); // wait for up to 2 seconds
                    evtDisposedComplete.Close();
                }
            }
            catch (Exception e)
            {
                // Failures during disposal are logged as warnings and are not rethrown.
                m_logger.WarnException("Could not dispose HPUCCatalogServiceAdapter object: " + e.Message, e);
            }
        }
        #endregion
    }
}
