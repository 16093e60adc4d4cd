using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security;
using System.Threading;
using NLog;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    /// <summary>
    /// Exported to MEF as ICatalogManager. The [Import] fields below are filled by the container
    /// when it creates this instance.
    /// </summary>
    [Export(typeof(ICatalogManager))]
    public class CatalogManager  : ICatalogManager
    {
        static readonly Logger m_logger = LogManager.GetLogger("InstanceUpdate.CatalogManager");

        /// <summary>
        /// Chosen by InitializeSync and overwritten by CancelInitializeSync. It is null until one
        /// of those runs, and then download and install read it.
        /// </summary>
        private ICatalog m_catalog;
        // Set at first and when initialize ends, reset when it starts: a cancel does not wait for
        // an initialize that has ended or never ran.
        private ManualResetEvent m_evtInternalInitializeCancelComplete = new ManualResetEvent(true);
        /// <summary>
        /// Holds a client only while a download runs. The DownloadFileCompleted handler disposes it
        /// and sets it back to null.
        /// </summary>
        private WebClient m_webClient;

        /// <summary>
        /// Volatile because CancelInitializeSync writes it on one pool thread while InitializeSync
        /// reads it on another.
        /// </summary>
        private volatile bool m_cancelInitializing;

        /// <summary>
        /// Every ICatalog export. The two imports below pick single catalogs by the contract names
        /// "WebCatalog" and "LocalCatalog".
        /// </summary>
        [field: ImportMany(typeof(ICatalog))]
        #pragma warning disable 0649 // object created through MEF
        private IEnumerable<ICatalog> m_catalogs;

        [field: Import("WebCatalog")]
        private ICatalog m_webCatalog;

        [field: Import("LocalCatalog")]
        private ICatalog m_localCatalog;

        [field: Import]
        private IInstallerConfig m_installerConfig;
        #pragma warning restore 0649 // object created through MEF

        #region ICatalogManager Members

        public ICatalog Catalog 
        {
            get { return m_catalog; } 
        }

        /// <summary>
        /// Read from app settings when the instance is created. When it is null,
        /// IsInternetConnectionAvailable uses its built-in address.
        /// </summary>
        public string InternetCheckAddress { private get; set; } = System.Configuration.ConfigurationManager.AppSettings["InternetCheckAddress"];

        public event EventHandler<EventArgs<ProductSupportInfo, CatalogType>> InitializeCompleteEvent;
        public event EventHandler<EventArgs<ProductSupportInfo>> InitializeNoInternetFailureEvent;
        public event EventHandler<EventArgs<ProductSupportInfo>> InitializeWebCatalogFailureEvent;
        public event EventHandler<EventArgs<ProductSupportInfo>> InitializeFailureEvent;
        public event EventHandler InitializeCancelCompleteEvent;
        public event EventHandler<EventArgs<DownloadProgress>> DownloadPackageStatusEvent;
        public event EventHandler DownloadPackageCompleteEvent;
        public event EventHandler<EventArgs<string>> DownloadPackageFailureEvent;
        public event EventHandler DownloadPackageCancelCompleteEvent;
        public event EventHandler StartInstallCompleteEvent;
        public event EventHandler InstallCompleteEvent;
        public event EventHandler<EventArgs<string>> StartInstallFailedEvent;

        /// <summary>
        /// Returns at once, and the outcome arrives as one of the Initialize events. The reset
        /// happens before the work is queued, so a CancelInitialize issued right after this call
        /// waits for this run.
        /// </summary>
        public void Initialize(bool useLocalPackage)
        {
            m_evtInternalInitializeCancelComplete.Reset();
            Do<bool>(InitializeSync, useLocalPackage);
        }

        public void CancelInitialize()
        {
            Do(CancelInitializeSync);
        }

        public void DownloadPackage()
        {
            Do(DownloadPackageSync);
        }

        public void CancelDownloadPackage()
        {
            Do(CancelDownloadPackageSync);
        }

        public void StartInstall(bool waitForInstallToComplete, string args)
        {
            Do<bool, string>(StartInstallSync, waitForInstallToComplete, args);
        }

        #endregion

        /// <summary>
        /// Each path leaves m_catalog chosen and raises at most one outcome event. The event is
        /// skipped once a cancel is requested, and in that case the wait handle is set so
        /// CancelInitializeSync can go on.
        /// </summary>
        private void InitializeSync(bool useLocalPackage)
        {
            m_logger.Info("InitializeSync");

            // The installer config is initialized before any catalog is read.
            m_installerConfig.Initialize();
            ProductSupportInfo productInfo = null;
            CatalogType catalogType;
            if (useLocalPackage)
            {
                m_logger.Info("Using local catalog because useLocalPackage is true.");
                m_catalog = m_localCatalog;
                productInfo = m_catalog.ProductInformation;
                catalogType = CatalogType.local;
            }
            else
            {
                // Without internet the local catalog is used and only the no-internet event fires,
                // never InitializeCompleteEvent. ProductInformation is read only when someone is
                // listening.
                if (!IsInternetConnectionAvailable())
                {
                    m_logger.Info("Using local catalog because a connection to the internet is not available.");
                    //Informational error code because there is a fallback to the local catalog.
                    m_catalog = m_localCatalog;
                    if (InitializeNoInternetFailureEvent != null && !m_cancelInitializing)
                    {
                        productInfo = m_catalog.ProductInformation;
                        InitializeNoInternetFailureEvent(this, new EventArgs<ProductSupportInfo>(productInfo));
                    }
                    if (m_cancelInitializing == true)
                    {
                        m_evtInternalInitializeCancelComplete.Set();
                    }
                    return;
                }

                // Read outside the try below, so an exception here reaches the Do<T> callback and
                // becomes InitializeFailureEvent.
                ProductSupportInfo localProductInfo = m_localCatalog.ProductInformation;
                ProductSupportInfo webProductInfo;
                try
                {
                    webProductInfo = m_webCatalog.ProductInformation;
                }
                catch (Exception ex)
                {
                    m_logger.WarnException("Could not read the web catalog, using LocalCatalog.", ex);
                    m_catalog = m_localCatalog;
                    if (InitializeWebCatalogFailureEvent != null && !m_cancelInitializing)
                    {
                        InitializeWebCatalogFailureEvent(this, new EventArgs<ProductSupportInfo>(localProductInfo));
                    }
                    if (m_cancelInitializing == true)
                    {
                        m_evtInternalInitializeCancelComplete.Set();
                    }
                    return;
                }
                // productInfo is still null here, so the failure event carries null.
                if (localProductInfo == null && webProductInfo == null)
                {
                    m_logger.Warn("Could not retrieve neither the local and web catalog product information.");
                    if (InitializeFailureEvent != null && !m_cancelInitializing)
                    {
                        InitializeFailureEvent(this, new EventArgs<ProductSupportInfo>(productInfo));
                    }
                    if (m_cancelInitializing == true)
                    {
                        m_evtInternalInitializeCancelComplete.Set();
                    }
                    return;
                }

                if (webProductInfo == null && localProductInfo != null)
                {
                    m_logger.Warn("WebCatalog is null, using LocalCatalog.");
                    m_catalog = m_localCatalog;
                    productInfo = localProductInfo;
                    catalogType = CatalogType.local;

                    if (InitializeCompleteEvent != null && !m_cancelInitializing)
                    {
                        InitializeCompleteEvent(this, new EventArgs<ProductSupportInfo, CatalogType>(productInfo, catalogType));
                    }
                    if (m_cancelInitializing == true)
                    {
                        m_evtInternalInitializeCancelComplete.Set();
                    }
                    return;
                }

                // Here the web info is non-null and the local info may be null. IsWebCatalogNewer
                // treats a null local info as invalid and picks the web catalog.
                if (IsWebCatalogNewer(localProductInfo, webProductInfo))
                {
                    m_logger.Info("WebCatalog is newer than LocalCatalog.");
                    m_catalog = m_webCatalog;
                    productInfo = webProductInfo;
                    catalogType = CatalogType.hpuWeb;
                }
                else
                {
                    m_logger.Info("LocalCatalog is newer than WebCatalog.");
                    m_catalog = m_localCatalog;
                    productInfo = localProductInfo;
                    catalogType = CatalogType.local;
                }
            }

            // Shared completion for the useLocalPackage path and for the newer-catalog comparison.
            if (InitializeCompleteEvent != null && !m_cancelInitializing)
            {
                InitializeCompleteEvent(this, new EventArgs<ProductSupportInfo, CatalogType>(productInfo, catalogType));
            }
            if (m_cancelInitializing == true)
            {
                m_evtInternalInitializeCancelComplete.Set();
            }
        }

        /// <summary>
        /// Runs on a pool thread. The wait gives up after 20 s even if the initialize never
        /// signals, and the disposal and cancel event still follow.
        /// </summary>
        private void CancelInitializeSync()
        {
            m_logger.Info("CancelInitializeSync");
            m_cancelInitializing = true;
            m_evtInternalInitializeCancelComplete.WaitOne(20000/*20s*/);
            m_evtInternalInitializeCancelComplete.Reset();
            // Both imported catalogs are disposed whichever one was in use, and Catalog is left
            // pointing at the local instance.
            m_catalog = m_localCatalog;

            if (m_localCatalog != null)
            {
                m_localCatalog.Dispose();
            }
            if (m_webCatalog != null)
            {
                m_webCatalog.Dispose();
            }
            // Cleared only after the wait and the disposal, so events from an initialize still
            // running until then stay suppressed.
            m_cancelInitializing = false;
            if (InitializeCancelCompleteEvent != null)
            {
                InitializeCancelCompleteEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// If the catalog names no install or download path, nothing is fetched and
        /// DownloadPackageCompleteEvent fires with this as sender.
        /// </summary>
        private void DownloadPackageSync()
        {
            m_logger.Info("DownloadPackageSync");
            if (IsCatalogPackageAvailable())
            {
                // Probes the download URL first with a 15 s timeout. On failure only the failure
                // event fires and no WebClient is created.
                if (!DoesUriExist(m_catalog.DownloadPackagePath))
                {
                    if (DownloadPackageFailureEvent != null)
                    {
                        DownloadPackageFailureEvent(this, new EventArgs<string>("URL does not exist!"));
                    }
                    return;
                }

                Uri installPackage = new Uri(m_catalog.DownloadPackagePath);
                m_webClient = new WebClient();

                // Only fire a new event when the percentage changes.
                // Prevents multiple firing for each 1% of bytes received.
                int lastPercentageComplete = 0;
                m_webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler((s, e) =>
                {
                    if (DownloadPackageStatusEvent != null)
                    {
                        // Because the counter starts at 0, 0% reports never fire. For example,
                        // reports of 0, 0, 1, 1, 2 give events at 1 and 2.
                        if(e.ProgressPercentage == lastPercentageComplete)
                        {
                            return;
                        }
                        lastPercentageComplete = e.ProgressPercentage;
                        // Progress is given as step ProgressPercentage of 100, for example 42 of
                        // 100. IsCritical is always true and Priority is always 0.
                        DownloadProgress progress = new DownloadProgress("Received " + e.BytesReceived + " of " + e.TotalBytesToReceive  + " (" + e.ProgressPercentage + "% done)", true, 0, e.ProgressPercentage, 100);
                        DownloadPackageStatusEvent(s, new EventArgs<DownloadProgress>(progress));
                    }
                });

                m_webClient.DownloadFileCompleted += new AsyncCompletedEventHandler((s, e) =>
                {
                    try
                    {
                        // A cancelled download reports only the cancel event, even when Error is
                        // also set. The checksum check runs only after a download that succeeded.
                        if (e.Cancelled || e.Error != null)
                        {
                            if (e.Cancelled && DownloadPackageCancelCompleteEvent != null)
                            {
                                DownloadPackageCancelCompleteEvent(s, e);
                            }
                            else if (e.Error != null && DownloadPackageFailureEvent != null)
                            {
                                // If there is an internet connection error it may be wrapped inside a WebException.
                                DownloadPackageFailureEvent(s, new EventArgs<string>(e.Error.Message));
                            }
                        }
                        else if (!m_catalog.IsInstallPackageValid)
                        {
                            // A file that is not the one the catalog names is removed, so it is never started.
                            File.Delete(m_catalog.InstallPackagePath);
                            if (DownloadPackageFailureEvent != null)
                            {
                                DownloadPackageFailureEvent(s, new EventArgs<string>("The downloaded package does not match the catalog's check sum!"));
                            }
                        }
                        else if (DownloadPackageCompleteEvent != null)
                        {
                            DownloadPackageCompleteEvent(s, e);
                        }
                    }
                    finally
                    {
                        // Disposed on every path. After completion, CancelDownloadPackage finds
                        // null and only logs.
                        if (m_webClient != null)
                        {
                            m_webClient.Dispose();
                            m_webClient = null;
                        }
                    }
                });

                // Returns at once. The handlers above report completion, cancel or failure.
                m_webClient.DownloadFileAsync(installPackage, m_catalog.InstallPackagePath, this);
                m_logger.Info("Download Package Started");
            }
            else
            {
                if (DownloadPackageCompleteEvent != null)
                {
                    DownloadPackageCompleteEvent(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Has effect only while a download is running. The cancel is reported later by the
        /// DownloadFileCompleted handler, not by this method.
        /// </summary>
        private void CancelDownloadPackageSync()
        {
            m_logger.Info("CancelDownloadPackageSync");
            if (m_webClient == null)
            {
                m_logger.Warn("m_webClient is null. Cannot serve Cancel request.");
                return;
            }
            m_webClient.CancelAsync();
            m_logger.Info("Cancel download package started.");
        }


        /// <summary>
        /// Starts the install package file itself. Start errors, including those thrown by
        /// Process.Start, are reported through StartInstallFailedEvent.
        /// </summary>
        private void StartInstallSync(bool waitForInstallToComplete, string args)
        {
            m_logger.Info("StartInstallSync");
            try
            {
                Process process = null;
                if (m_catalog.InstallPackagePath != null)
                {
                    if (File.Exists(m_catalog.InstallPackagePath))
                    {
                        process = new Process();
                        process.StartInfo = new ProcessStartInfo();
                        process.StartInfo.FileName = m_catalog.InstallPackagePath;

                        if (!String.IsNullOrEmpty(args))
                        {
                            process.StartInfo.Arguments = args;
                        }
                   
                        if (waitForInstallToComplete)
                        {
                            // Exited is raised only when EnableRaisingEvents is true, and it is
                            // set before Start so an early exit is not missed.
                            process.EnableRaisingEvents = true;
                            process.Exited += new EventHandler((s, e) => 
                            {
                                if (InstallCompleteEvent != null)
                                {
                                    InstallCompleteEvent(s, EventArgs.Empty);
                                }
                            });
                        }
                        process.Start();
                        // When waiting, the Process is kept so Exited can fire. Otherwise only the
                        // handle is released and the installer keeps running.
                        if (!waitForInstallToComplete)
                        {
                            process.Dispose();
                        }

                        // Fires once the process has started, before the install ends, in both
                        // modes.
                        if (StartInstallCompleteEvent != null)
                        {
                            StartInstallCompleteEvent(this, EventArgs.Empty);
                        }
                    }
                    else
                    {
                        m_logger.Warn("InstallPackagePath file does not exist!");
                        if (StartInstallFailedEvent != null)
                        {
                            StartInstallFailedEvent(this, new EventArgs<string>("InstallPackagePath file does not exist!"));
                        }
                    }
                }
                else
                {
                    m_logger.Warn("InstallPackagePath is null!");

                    if (StartInstallFailedEvent != null)
                    {
                        StartInstallFailedEvent(this, new EventArgs<string>("InstallPackagePath is null!"));
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("StartInstallSync exception", e);
                if (StartInstallFailedEvent != null)
                {
                    StartInstallFailedEvent(this, new EventArgs<string>(e.Message));
                }
            }
        }

        /// <summary>
        /// Queues the action on a pool thread with no callback. Actions run this way report only
        /// through their events.
        /// </summary>
        private void Do(Action action)
        {
            action.BeginInvoke(null, action);
        }

        private void Do<T>(Action<T> action, T obj)
        {
            // Do<T> runs InitializeSync: the call is ended on its thread, an exception it threw
            // is reported as a failure to initialize, and then its end is signalled.
            action.BeginInvoke(obj, result =>
            {
                try
                {
                    action.EndInvoke(result);
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("InitializeSync exception", e);
                    if (InitializeFailureEvent != null && !m_cancelInitializing)
                    {
                        InitializeFailureEvent(this, new EventArgs<ProductSupportInfo>(null));
                    }
                }
                // Set on every path, so a waiting cancel is released even when InitializeSync
                // threw before reaching its own Set.
                m_evtInternalInitializeCancelComplete.Set();
            }, action);
        }

        private void Do<T, U>(Action<T, U> action, T obj, U obj2)
        {
            // StartInstallSync catches its own exceptions, so nothing is lost by not ending the
            // call.
            action.BeginInvoke(obj, obj2, null, action);
        }

        // Test to see if a connection is available to the default website to see if an Internet connection is available.
        private bool IsInternetConnectionAvailable()
        {
            // Only HTTP 200 counts as connected. A 204 gives false, and statuses that make
            // GetResponse throw are logged and give false.
            bool connectionAvailable = false;
            try
            {
                // Only null falls back to the built-in address. An empty string is used as given
                // and fails in Create, which gives false.
                string url = InternetCheckAddress == null ? "http://www.connectivity-check.example" : InternetCheckAddress;
                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                if (HttpStatusCode.OK == webResponse.StatusCode)
                {
                    connectionAvailable = true;
                }
                webResponse.Close();
            }
            catch (Exception e)
            {
                m_logger.WarnException("No Internet connection or invalid URL!", e);
            }

            return connectionAvailable;
        }

        // Test to see if the Web Catalog is newer by comparing the product name, instance id and version against the local catalog.
        private bool IsWebCatalogNewer(ProductSupportInfo localProductInfo, ProductSupportInfo webProductInfo) 
        {
            if (webProductInfo != null)
            {
                m_logger.Info("webProductInfo.Name: {0}", webProductInfo.Name);
                m_logger.Info("webProductInfo.InstanceId: {0}", webProductInfo.InstanceId);
                m_logger.Info("webProductInfo.Date: {0}", webProductInfo.Date.ToString());
                m_logger.Info("webProductInfo.PackageSize: {0}", webProductInfo.PackageSize.ToString());
                m_logger.Info("webProductInfo.Version: {0}", webProductInfo.Version);
            }

            if (localProductInfo != null)
            {
                m_logger.Info("localProductInfo.Name: {0}", localProductInfo.Name);
                m_logger.Info("localProductInfo.InstanceId: {0}", localProductInfo.InstanceId);
                m_logger.Info("localProductInfo.Date: {0}", localProductInfo.Date.ToString());
                m_logger.Info("localProductInfo.PackageSize: {0}", localProductInfo.PackageSize.ToString());
                m_logger.Info("localProductInfo.Version: {0}", localProductInfo.Version);
            }

            // The web catalog is missing the product ID, so use the local catalog.
            if (IsWebProductInfoInvalid(webProductInfo))
            {
                return false;
            }

            // The local catalog is missing the product ID, so use the web catalog.
            if (IsLocalProductInfoInvalid(localProductInfo))
            {
                return true;
            }

            // Otherwise, the local and web have product IDs, so evaluate which ID and Version is correct.
            bool isWebCatalogNewer = false;
            // Name and InstanceId must match exactly (case-sensitive). For a different product the
            // local catalog is kept.
            if (localProductInfo.Name.Equals(webProductInfo.Name) && localProductInfo.InstanceId.Equals(webProductInfo.InstanceId))
            {
                Version localVersion;
                Version webVersion;
                // A web version that does not parse is never newer; any web version is newer than a
                // local one that does not parse.
                if (Version.TryParse(webProductInfo.Version, out webVersion) &&
                    (!Version.TryParse(localProductInfo.Version, out localVersion) || localVersion.CompareTo(webVersion) < 0))
                {
                    isWebCatalogNewer = true;
                }
            }

            return isWebCatalogNewer;
        }

        /// <summary>
        /// True when any response arrives within 15000 ms. A malformed URI or a failed request is
        /// logged and gives false.
        /// </summary>
        private bool DoesUriExist(string uri)
        {
            Uri packagePath = null;
            try
            {
                packagePath = new Uri(uri);
                WebRequest request = WebRequest.Create(packagePath);
                request.Timeout = 15000;
                WebResponse response = request.GetResponse();
                response.Close();
            }
            catch (Exception e)
            {
                if (packagePath != null)
                {
                    m_logger.WarnException("Unable to access file: " + packagePath.AbsoluteUri, e);
                }
                else
                {
                    m_logger.WarnException("Invalid URI: " + uri, e); 
                }
                return false;
            }

            return true;
        }

        private bool IsWebProductInfoInvalid(ProductSupportInfo webProductInfo)
        {
            // Null, or an empty Name or InstanceId, makes the info invalid.
            // IsLocalProductInfoInvalid uses the same rule.
            return webProductInfo == null || String.IsNullOrEmpty(webProductInfo.Name) || String.IsNullOrEmpty(webProductInfo.InstanceId);
        }

        private bool IsLocalProductInfoInvalid(ProductSupportInfo localProductInfo)
        {
            return localProductInfo == null || String.IsNullOrEmpty(localProductInfo.Name) || String.IsNullOrEmpty(localProductInfo.InstanceId);
        }

        private bool IsCatalogPackageAvailable()
        {
            // Both the download source and the install target must be set before a download is
            // tried.
            return (m_catalog != null && m_catalog.InstallPackagePath != null && m_catalog.DownloadPackagePath != null);
        }
    }

    /// <summary>
    /// Carries one read-only value for the events above.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        private readonly T m_value;

        public EventArgs(T value)
        {
            m_value = value;
        }

        public T Value
        {
            get { return m_value; }
        }
    }

    public class EventArgs<T, U> : EventArgs
    {
        private readonly T m_value;
        private readonly U m_value2;

        public EventArgs(T value, U value2)
        {
            m_value = value;
            m_value2 = value2;
        }

        public T Value
        {
            get { return m_value; }
        }

        public U Value2
        {
            get { return m_value2; }
        }
    }

    /// <summary>
    /// The constructor never sets ConnectionEngineName, so it stays null unless assigned.
    /// </summary>
    public class DownloadProgress
    {
        public DownloadProgress(string text, bool isCritical, int priority, int currentStep, int numberOfSteps)
        {
            Text = text;
            IsCritical = isCritical;
            Priority = priority;
            CurrentStep = currentStep;
            NumberOfSteps = numberOfSteps;
        }

        public string Text { get; set; }
        public bool IsCritical { get; set; }
        public string ConnectionEngineName { get; set; }
        public int Priority { get; set; }
        public int CurrentStep { get; set; }
        public int NumberOfSteps { get; set; }
    }
}
