namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.ViewModels
{
    using Caliburn.Micro;
    using Caliburn.Micro.Recipes.Filters.Framework;
    using Contracts;
    using Contracts.Messages;
    using InstanceUpdateCore;
    using Interfaces;
    using Localization;
    using Messages;
    using NLog;
    using LogManager = NLog.LogManager;
    using Resources.Languages;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Configuration;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Timers;

    /// <summary>
    /// The RalviRa view model.
    /// </summary>
    /// <seealso cref="Caliburn.Micro.Conductor{IExtensionScreen}.Collection.OneActive" />
    /// <seealso cref="IXVEVO.ZENLELIX.Contracts.IExtension" />
    /// <seealso cref="ICanBeBusy" />
    [Export(typeof(IExtension))]
    [Export(typeof(IExtensionMetadata))]
    [UIShellExtension(TypeofExtension = ExtensionType.Portrait, IsEnabled = true, Priority = 0, Order = 0)]
    public class InstanceUpdateExtensionViewModel : Conductor<IExtensionScreen>.Collection.OneActive, IExtension, ICanBeBusy, IHandle<ExtensionActivityMessage>, IHandle<Contracts.Messages.ShellStateMessage>
    {
        /// <summary>
        /// Defines the timer
        /// </summary>
        private System.Timers.Timer m_timer = new System.Timers.Timer();
        /// <summary>
        /// Defines the _launchingWoobeUrl
        /// </summary>
        private bool _launchingWoobeUrl = false;

        /// <summary>
        /// Defines the m_catalogManager
        /// </summary>
        [Import]
        private ICatalogManager m_catalogManager;

        /// <summary>
        /// Defines the m_currentView
        /// </summary>
        private IExtensionScreen m_currentView;

        /// <summary>
        /// Defines the m_eventAggregator
        /// </summary>
        [Import]
        private IEventAggregator m_eventAggregator;

        /// <summary>
        /// Defines the m_eventName
        /// </summary>
        private string m_eventName;

        /// <summary>
        /// Defines the m_extensionActivityMessage
        /// </summary>
        private ExtensionActivityMessage m_extensionActivityMessage;

        /// <summary>
        /// Defines the m_InstanceUpdateExtensionScreens
        /// </summary>
        [ImportMany]
        private Lazy<IExtensionScreen, IScreenMetadata>[] m_InstanceUpdateExtensionScreens;

        /// <summary>
        /// Defines the m_isBusy
        /// </summary>
        private bool m_isBusy;

        /// <summary>
        /// Defines the m_isConductor
        /// </summary>
        public bool m_isConductor = true;

        /// <summary>
        /// Defines the m_isCurrentViewEnabled
        /// </summary>
        private bool m_isCurrentViewEnabled;

        /// <summary>
        /// Defines the m_isOverlayViewVisible
        /// </summary>
        private bool m_isOverlayViewVisible;

        /// <summary>
        /// Defines the m_localeMapping
        /// </summary>
        [Import]
        private LocaleMapping m_localeMapping;

        /// <summary>
        /// Defines the m_overlayView
        /// </summary>
        private IExtensionScreen m_overlayView;

        /// <summary>
        /// Defines the m_progress
        /// </summary>
        private int m_progress;

        /// <summary>
        /// Defines the m_subscribedToEvents
        /// </summary>
        private bool m_subscribedToEvents;

        /// <summary>
        /// Defines the m_tickerCount
        /// </summary>
        private int m_tickerCount;

        /// <summary>
        /// Defines the m_ticks
        /// </summary>
        private int m_ticks;

        /// <summary>
        /// Defines the m_userAllowedWebAccess
        /// </summary>
        private bool m_userAllowedWebAccess;

        /// <summary>
        /// Defines the Log
        /// </summary>
        private static readonly Logger Log = LogManager.GetLogger("InstanceUpdate.InstanceUpdateExtensionViewModel");

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="InstanceUpdateExtensionViewModel"/> class.
        /// </summary>
        public InstanceUpdateExtensionViewModel()
        {
            DisplayName = "InstanceUpdateExtension";
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsCheckingForUpdates
        /// </summary>
        public bool IsCheckingForUpdates { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsCurrentViewEnabled
        /// </summary>
        public bool IsCurrentViewEnabled
        {
            get
            {
                return m_isCurrentViewEnabled;
            }
            set
            {
                m_isCurrentViewEnabled = value;
                NotifyOfPropertyChange(() => IsCurrentViewEnabled);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsDownloadingUpdate
        /// </summary>
        public bool IsDownloadingUpdate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsFatalFailure
        /// </summary>
        public bool IsFatalFailure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsInstallComplete
        /// </summary>
        public bool IsInstallComplete { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsOverlayViewVisible
        /// </summary>
        public bool IsOverlayViewVisible
        {
            get
            {
                return m_isOverlayViewVisible;
            }
            set
            {
                m_isOverlayViewVisible = value;
                NotifyOfPropertyChange(() => IsOverlayViewVisible);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsUserExiting
        /// </summary>
        public bool IsUserExiting { get; set; }

        /// <summary>
        /// Gets or sets the Screens
        /// </summary>
        public ObservableCollection<IExtensionScreen> Screens { get; set; }

        /// <summary>
        /// Gets or sets the CurrentView
        /// </summary>
        public IExtensionScreen CurrentView
        {
            get { return m_currentView; }
            set
            {
                // FirstOrDefault lookups by DisplayName give null when no screen has that name. A
                // null is ignored and the previous view stays.
                if (value == null)
                {
                    return;
                }
                m_currentView = value;
                // The item is activated through the conductor and then directly, and the change is
                // announced only after both.
                ActivateItem(value);
                m_currentView.Activate();
                NotifyOfPropertyChange(() => CurrentView);
            }
        }

        /// <summary>
        /// Gets or sets the OverlayView
        /// </summary>
        public IExtensionScreen OverlayView
        {
            get { return m_overlayView; }
            set
            {
                // Like CurrentView, a lookup that finds nothing leaves the current overlay in
                // place.
                if (value == null)
                {
                    return;
                }
                m_overlayView = value;
                ActivateItem(value);
                m_overlayView.Activate();
                NotifyOfPropertyChange(() => OverlayView);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsBusy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return m_isBusy;
            }
            set
            {
                m_isBusy = value;
                NotifyOfPropertyChange(() => IsBusy);
                // Every set publishes a state message, even when the value does not change. true
                // reports running, false reports complete with no error.
                var busyMessage = new ExtensionStateMessage
                {
                    CurrentState = value ? State.ExtensionRunning : State.ExtensionCompleteNoError,
                    Sender = DisplayName,
                    ViewType = this,
                    IsDisabled = true
                };

                // The published state always has IsDisabled set, whatever the busy value.
                m_eventAggregator.Publish(busyMessage);
            }
        }

        /// <summary>
        /// Gets or sets the Progress
        /// </summary>
        public int Progress
        {
            get
            {
                return m_progress;
            }
            set
            {
                m_progress = value;
                NotifyOfPropertyChange(() => Progress);
                var progressValues = new ActivityData { Progress = value };
                var progressMessage = new ExtensionActivityMessage
                {
                    CurrentExtensionActivity = ExtensionActivity.UpdateProgress,
                    CurrentActivityData = progressValues
                };
                // Every change is passed on to the shell as an UpdateProgress message.
                m_eventAggregator.Publish(progressMessage);
            }
        }

        /// <summary>
        /// The OnActivate
        /// </summary>
        protected override void OnActivate()
        {
            Log.Info("Activating InstanceUpdate Extension");

            m_eventAggregator.Subscribe(this);

            // Registers the string table before any screen asks for strTitle-style resources such
            // as the default title.
            ResourceManagerService.RegisterManager(
                "InstanceUpdateExtensionStrings",
                InstanceUpdateExtensionStrings.ResourceManager,
                true);

            if (m_InstanceUpdateExtensionScreens != null)
            {
                // Cleared first so activating again does not add the imported screens twice.
                Items.Clear();
                foreach (Lazy<IExtensionScreen, IScreenMetadata> view in m_InstanceUpdateExtensionScreens)
                {
                    Items.Add(view.Value);
                    // Screens points at the conductor's own Items collection, so the two always
                    // hold the same screens: Caliburn.Micro's BindableCollection derives from
                    // ObservableCollection.
                    Screens = Items;
                }
            }
        }

        /// <summary>
        /// The OnViewLoaded
        /// </summary>
        /// <param name="view">The view<see cref="object"/></param>
        protected override void OnViewLoaded(object view)
        {
            Log.Trace("View loaded");
            Log.Info("InstanceUpdate Extension view is loaded, setting its views and initial state");

            base.OnViewLoaded(view);

            if (Items == null)
            {
                return;
            }

            if (Items.Count() > 0)
            {
                // The download screen is the base view. The prompt overlay starts visible above it
                // and the base view starts disabled.
                CurrentView = Items.FirstOrDefault(s => s.DisplayName.Equals("DownloadViewModel"));
            }
            IsCurrentViewEnabled = false;

            // The welcome flow starts with its own overlay and title. Otherwise the privacy prompt
            // asks for consent to go online.
            if(IsWoobeFlow())
            {
                ChangeTitle("ePrintCenter");
                OverlayView = Items.FirstOrDefault(s => s.DisplayName.Equals("WoobeOverlayViewModel"));
                
            }
            else
            {
               OverlayView = Items.FirstOrDefault(s => s.DisplayName.Equals("PrivacyPromptOverlayViewModel"));
            }
            IsOverlayViewVisible = true;

            // The catalog events are attached only once the view is loaded, after the initial
            // overlay is chosen.
            SubscribeToEvents();
        }

        /// <summary>
        /// The ChangeTitle
        /// </summary>
        /// <param name="title">The title<see cref="string"/></param>
        private void ChangeTitle(string title = null)
        {
            // With no title given, the localized title from the registered string table is used.
            title = title ?? ResourceManagerService.GetResourceString("InstanceUpdateExtensionStrings", "strTitle");
            Log.Info("ChangeTitle");
            var extensionMessage = new ActivityMessage
            {
                CurrentActivity = Activity.ChangeTitle,
                CurrentActivityData = new ActivityData { WindowTitle = title }
            };

            m_eventAggregator.Publish(extensionMessage);

        }

        /// <summary>
        /// The CheckForUpdates
        /// </summary>
        private void CheckForUpdates()
        {
            Log.Trace("CheckForUpdates");
            Log.Info("CheckForUpdates");
            // false for the update check. StartLocalInstaller and LaunchWoobeUrl pass true
            // instead.
            m_catalogManager.Initialize(false);
            IsCheckingForUpdates = true;
            // Shows the download screen while the check runs. IsCheckingForUpdates later decides
            // how a local catalog result is read.
            CurrentView = Items.FirstOrDefault(s => s.DisplayName.Equals("DownloadViewModel"));
        }

        /// <summary>
        /// The StartLocalInstaller
        /// </summary>
        private void StartLocalInstaller()
        {
            Log.Info("StartLocalInstaller");
            // The install screen is shown before the catalog starts, so it is visible while the
            // local catalog loads.
            CurrentView = Items.FirstOrDefault(s => s.DisplayName.Equals("InstallSoftwareViewModel"));
            m_catalogManager.Initialize(true);
        }

        /// <summary>
        /// The StartDownload
        /// </summary>
        private void StartDownload()
        {
            Log.Trace("StartDownload");
            Log.Info("StartDownload");
            // Set before the download starts. InstallSoftware clears it once the download has
            // finished.
            IsDownloadingUpdate = true;
            CurrentView = Items.FirstOrDefault(s => s.DisplayName.Equals("DownloadViewModel"));
            m_catalogManager.DownloadPackage();
        }

        /// <summary>
        /// The InstallSoftware
        /// </summary>
        private void InstallSoftware()
        {
            Log.Info("InstallSoftware");
            IsDownloadingUpdate = false;
            CurrentView = Items.FirstOrDefault(s => s.DisplayName.Equals("InstallSoftwareViewModel"));
            // The command line is built just before StartInstall, from the current arguments.
            m_catalogManager.StartInstall(false, SetupAppRunOnce());
        }

        /// <summary>
        /// The SetupAppRunOnce
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        private string SetupAppRunOnce()
        {
            // Starts from the raw command line this application received, so the arguments built
            // here keep the current ones.
            string commandLineArgs = Shell.App.CommandLineArgsRaw;
            // Adds "-!" only if it is not already present, so it never appears twice.
            // "-launchinstaller" is always added.
            if (commandLineArgs.Contains("-!"))
            {
                commandLineArgs += " -launchinstaller";
            }
            else
            {
                commandLineArgs += " -! -launchinstaller";
            }

            return commandLineArgs;
        }

        /// <summary>
        /// The SubscribeToEvents
        /// </summary>
        private void SubscribeToEvents()
        {
            Log.Info("SubscribeToEvents");
            m_catalogManager.DownloadPackageCancelCompleteEvent += DownloadPackageCancelCompleteEvent;
            m_catalogManager.DownloadPackageCompleteEvent += DownloadPackageCompleteEvent;
            m_catalogManager.DownloadPackageFailureEvent += DownloadPackageFailureEvent;
            m_catalogManager.DownloadPackageStatusEvent += DownloadPackageStatusEvent;
            m_catalogManager.InitializeCancelCompleteEvent += InitializeCancelCompleteEvent;
            m_catalogManager.InitializeCompleteEvent += InitializeCompleteEvent;
            m_catalogManager.InitializeFailureEvent += InitializeFailureEvent;
            m_catalogManager.InitializeNoInternetFailureEvent += InitializeNoInternetFailureEvent;
            m_catalogManager.InitializeWebCatalogFailureEvent += InitializeWebCatalogFailureEvent;
            m_catalogManager.StartInstallCompleteEvent += StartInstallCompleteEvent;
            m_catalogManager.StartInstallFailedEvent += StartInstallFailedEvent;
            m_catalogManager.InstallCompleteEvent += InstallCompleteEvent;
            // Retry and the InstallSoftware message check this flag to attach the handlers again
            // after a cancel or exit detached them.
            m_subscribedToEvents = true;
        }

        /// <summary>
        /// The UnSubscribeToEventsOnCancel
        /// </summary>
        private void UnSubscribeToEventsOnCancel()
        {
            Log.Info("UnSubscribeToEventsOnCancel");
            // DownloadPackageCancelCompleteEvent and InitializeCancelCompleteEvent are kept
            // attached on purpose, so a cancel can still report completion.
            m_catalogManager.DownloadPackageCompleteEvent -= DownloadPackageCompleteEvent;
            m_catalogManager.DownloadPackageFailureEvent -= DownloadPackageFailureEvent;
            m_catalogManager.DownloadPackageStatusEvent -= DownloadPackageStatusEvent;
            m_catalogManager.InitializeCompleteEvent -= InitializeCompleteEvent;
            m_catalogManager.InitializeFailureEvent -= InitializeFailureEvent;
            m_catalogManager.InitializeNoInternetFailureEvent -= InitializeNoInternetFailureEvent;
            m_catalogManager.InitializeWebCatalogFailureEvent -= InitializeWebCatalogFailureEvent;
            m_catalogManager.StartInstallCompleteEvent -= StartInstallCompleteEvent;
            m_catalogManager.StartInstallFailedEvent -= StartInstallFailedEvent;
            m_catalogManager.InstallCompleteEvent -= InstallCompleteEvent;
            m_subscribedToEvents = false;
        }

        /// <summary>
        /// The PromptForApproval
        /// </summary>
        private void PromptForApproval()
        {
            Log.Info("PromptForApproval");
            IsCurrentViewEnabled = false;
            IsOverlayViewVisible = true;
        }

        /// <summary>
        /// The UpdateFound
        /// </summary>
        /// <param name="version">The version<see cref="string"/></param>
        /// <param name="size">The size<see cref="double"/></param>
        private void UpdateFound(string version, double size)
        {
            Log.Info("UpdateFound");
            OverlayView = Items.FirstOrDefault(s => s.DisplayName.Equals("UpdateAvailableOverlayViewModel"));
            var extensionDataValues = new ActivityData { Version = version, PackageSize = size };
            var extensionMessage = new ExtensionActivityMessage
            {
                CurrentExtensionActivity = ExtensionActivity.UpdateInfo,
                CurrentActivityData = extensionDataValues
            };

            m_eventAggregator.Publish(extensionMessage);
            IsCheckingForUpdates = false;
            IsCurrentViewEnabled = false;
            IsOverlayViewVisible = true;
        }

        /// <summary>
        /// The UpToDate
        /// </summary>
        private void UpToDate()
        {
            Log.Info("UpToDate");
            OverlayView = Items.FirstOrDefault(s => s.DisplayName.Equals("NoUpdateAvailableOverlayViewModel"));
            IsCheckingForUpdates = false;
            IsCurrentViewEnabled = false;
            IsOverlayViewVisible = true;
        }

        /// <summary>
        /// The FailureEncountered
        /// </summary>
        /// <param name="isFatalFailure">The isFatalFailure<see cref="bool"/></param>
        private void FailureEncountered(bool isFatalFailure)
        {
            // Every failure uses the same overlay. Only the published activity tells fatal apart
            // from non-fatal.
            Log.Error("FailureEncountered - FatalFailure?: {0}", isFatalFailure.ToString());
            OverlayView = Items.FirstOrDefault(s => s.DisplayName.Equals("FailureOverlayViewModel"));
            IsCheckingForUpdates = false;
            IsCurrentViewEnabled = false;
            IsOverlayViewVisible = true;

            // Fatal is published as FatalFailure, anything else as Failure.
            if (isFatalFailure)
            {
                var fatalFailureMessage = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.FatalFailure };
                m_eventAggregator.Publish(fatalFailureMessage);
            }
            else
            {
                var failureMessage = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.Failure };
                m_eventAggregator.Publish(failureMessage);
            }
        }

        /// <summary>
        /// The CancelDownload
        /// </summary>
        private void CancelDownload()
        {
            Log.Info("CancelDownload");
            // Detaches the result handlers but leaves both cancel-complete handlers attached. Only
            // the cancel confirmation reaches this screen after that.
            UnSubscribeToEventsOnCancel();
            // Busy stays set until the matching cancel-complete handler clears it.
            IsBusy = true;
            m_catalogManager.CancelDownloadPackage();
        }

        /// <summary>
        /// The CancelUpdateCheck
        /// </summary>
        private void CancelUpdateCheck()
        {
            Log.Info("CancelUpdateCheck");
            UnSubscribeToEventsOnCancel();
            IsBusy = true;
            m_catalogManager.CancelInitialize();
        }

        /// <summary>
        /// The ExitSuccessful
        /// </summary>
        private void ExitSuccessful()
        {
            Log.Info("ExitSuccessful");
            if (m_timer != null)
            {
                // Resets both counters so a later call to Timer starts counting from zero.
                m_tickerCount = 0;
                m_ticks = 0;
                m_timer.Stop();
            }
            // Set before the exit is published, so late download or catalog results return early.
            IsUserExiting = true;
            UnSubscribeToEventsOnCancel();
            var extensionMessage = new ExtensionStateMessage { CurrentState = State.ExtensionExit };
            m_eventAggregator.Publish(extensionMessage);
        }

        #region Timer routines

        /// <summary>
        /// The Timer
        /// </summary>
        /// <param name="tickTime">The tickTime<see cref="double"/></param>
        /// <param name="tickCount">The tickCount<see cref="int"/></param>
        private void Timer(double tickTime, int tickCount)
        {
            Log.Info("Setting timer for Ticktime: {0} and Tickcount: {1}", tickTime, tickCount);
            m_ticks = tickCount;
            // Every call to Timer adds this handler to the Elapsed event once more.
            m_timer.Elapsed += TimerEventHandler;
            m_timer.Interval = tickTime;
            m_timer.Enabled = true;
        }

        /// <summary>
        /// The TimerEventHandler
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs"/></param>
        private void TimerEventHandler(
                object sender,
                EventArgs args)
        {
            Log.Info("Count: {0} ticks: {1}", m_tickerCount, m_ticks);
            // Exits as soon as the installer is detected, without counting this tick.
            if (IsInstallerRunning())
            {
                ExitSuccessful();
                return;
            }

            // This handler runs on a System.Timers.Timer thread-pool thread, not the UI thread.
            if (m_tickerCount < m_ticks)
            {
                m_tickerCount++;
                return;
            }
            else
            {
                ExitSuccessful();
            }
        }

        #endregion Timer routines

        #region Woobe logic

        /// <summary>
        /// The IsWoobeFlow
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsWoobeFlow()
        {
            string config = ConfigurationManager.AppSettings["UseWoobe"];
            // The comparison ignores case, so "True" or "TRUE" also turns the flow on. A missing
            // key gives false.
            return (config != null && config.ToLowerInvariant().Equals("true"));
        }

        /// <summary>
        /// The LaunchWoobeUrl
        /// </summary>
        private void LaunchWoobeUrl()
        {
            // Set before Initialize, so the local catalog result and the later shell-state messages
            // are handled as part of the website launch.
            _launchingWoobeUrl = true;
            m_catalogManager.Initialize(true);         
        }

        /// <summary>
        /// The LaunchWebsite
        /// </summary>
        /// <param name="uri">The uri<see cref="string"/></param>
        private void LaunchWebsite(string uri)
        {
            Log.Trace("LaunchWoobeWebsiteEvent");

            var extensionDataValues = new ActivityData { Websiteurl = uri };
            var extensionMessage = new ActivityMessage
            {
                CurrentActivity = Activity.LaunchWebsite,
                CurrentActivityData = extensionDataValues
            };
          m_eventAggregator.Publish(extensionMessage);
        }

        #endregion Woobe logic

        /// <summary>
        /// The DownloadPackageCancelCompleteEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs"/></param>
        private void DownloadPackageCancelCompleteEvent(
            object sender,
            EventArgs args)
        {
            Log.Trace("DownloadPackageCancelCompleteEvent");
            Log.Info("----> InitializeCancelCompleteEvent");
            // Waits two seconds on the thread that raised the event before reporting the cancel as
            // a non-fatal failure.
            Thread.Sleep(2000);
          
                // Clears the busy state that CancelDownload or CancelUpdateCheck set before the
                // cancel request.
                IsBusy = false;
                IsFatalFailure = false;
                FailureEncountered(IsFatalFailure);
            
        }

        /// <summary>
        /// The DownloadPackageCompleteEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs"/></param>
        private void DownloadPackageCompleteEvent(
                    object sender,
                    EventArgs args)
        {
            Log.Trace("DownloadPackageCompleteEvent");
            Log.Info("----> DownloadPackageCompleteEvent");
            // The download result is ignored once the user has chosen to exit.
            if (IsUserExiting)
            {
                return;
            }
            InstallSoftware();
        }

        /// <summary>
        /// The DownloadPackageFailureEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs{String}"/></param>
        private void DownloadPackageFailureEvent(
                    object sender,
                    EventArgs<string> args)
        {
            Log.Trace("DownloadPackageFailureEvent");
            Log.Error("----> DownloadPackageFailureEvent");
            IsFatalFailure = false;
            FailureEncountered(IsFatalFailure);
        }

        /// <summary>
        /// The DownloadPackageStatusEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs{DownloadProgress}"/></param>
        private void DownloadPackageStatusEvent(
                    object sender,
                    EventArgs<DownloadProgress> args)
        {
            if (args != null)
            {
                Progress = args.Value.CurrentStep;
            }
            else
            {
                // A status event without arguments is read as finished and shows 100.
                Progress = 100;
            }
        }

        /// <summary>
        /// The InitializeCancelCompleteEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs"/></param>
        private void InitializeCancelCompleteEvent(
                    object sender,
                    EventArgs args)
        {
            Log.Trace("InitializeCancelCompleteEvent");
            Log.Info("----> InitializeCancelCompleteEvent");
            // Same two-second wait and non-fatal failure report as the download cancel path.
            Thread.Sleep(2000);
          
                IsBusy = false;
                IsFatalFailure = false;
                FailureEncountered(IsFatalFailure);
            
        }

        /// <summary>
        /// The InitializeCompleteEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs{ProductSupportInfo, CatalogType}"/></param>
        private void InitializeCompleteEvent(
                    object sender,
                    EventArgs<ProductSupportInfo, CatalogType> args)
        {
            Log.Trace("InitializeCompleteEvent");
            Log.Info("----> InitializeCompleteEvent");
            // Waits two seconds before acting on the catalog result.
            Thread.Sleep(2000);

            // A user exit during the wait above drops the result.
            if (IsUserExiting)
            {
                return;
            }

            // A missing result is treated like an initialize failure, so it shows the fatal
            // failure overlay.
            if (args == null)
            {
                InitializeFailureEvent(sender, null);
                return;
            }

            if (args.Value2 == CatalogType.hpuWeb)
            {
                string version = args.Value.Version;
                ulong? packageSize = args.Value.PackageSize;
                double size;
                if (packageSize != null)
                {
                    // Converts bytes to MiB rounded to two places; for example 5242880 bytes gives
                    // 5.0 and 1572864 bytes gives 1.5.
                    size = Math.Round((double)packageSize/1048576, 2);
                }
                else
                {
                    Log.Info("Local update package found so we'll use it");
                    // A size of -1 stands for a package with no reported size. The package is
                    // already downloaded, so the download (which has nothing to fetch) and the
                    // install start at once, and no update is offered.
                    size = -1;
                    IsOverlayViewVisible = false;
                    IsCurrentViewEnabled = true;
                    StartDownload();
                    return;
                }
                
                // A package to download is offered with the update-available overlay and the
                // UpdateInfo message.
                UpdateFound(version, size);
            }
            else if (args.Value2 == CatalogType.local)
            {
                // A local catalog result means different things depending on the flow. While a
                // welcome-site launch is pending it only supplies the URL.
                if (_launchingWoobeUrl)
                {                   
                    string websiteUrl = args.Value.WoobeLaunchUrl;
                    if (!string.IsNullOrEmpty(websiteUrl))
                    {
                        LaunchWebsite(websiteUrl);
                    }
                    else
                    {
                        // A catalog without a launch URL is reported as a non-fatal failure so the
                        // user can retry.
                        FailureEncountered(false);
                    }
                }
            
                else if (IsCheckingForUpdates)
                {
                    UpToDate();
                }
                else if (IsUserExiting)
                {
                   return;
                }
                else
                {   
                    InstallSoftware();
                }
            }
        }
        

        /// <summary>
        /// The InitializeFailureEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs{ProductSupportInfo}"/></param>
        private void InitializeFailureEvent(
                    object sender,
                    EventArgs<ProductSupportInfo> args)
        {
            Log.Trace("InitializeFailureEvent");
            Log.Error("----> InitializeFailureEvent");
            IsFatalFailure = true;
            FailureEncountered(IsFatalFailure);
        }

        /// <summary>
        /// The InitializeNoInternetFailureEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs{ProductSupportInfo}"/></param>
        private void InitializeNoInternetFailureEvent(
                    object sender,
                    EventArgs<ProductSupportInfo> args)
        {
            Log.Trace("InitializeNoInternetFailureEvent");
            Log.Error("----> InitializeNoInternetFailureEvent");
            IsFatalFailure = false;
            FailureEncountered(IsFatalFailure);
        }

        /// <summary>
        /// The InitializeWebCatalogFailureEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs{ProductSupportInfo}"/></param>
        private void InitializeWebCatalogFailureEvent(
                    object sender,
                    EventArgs<ProductSupportInfo> args)
        {
            Log.Trace("InitializeWebCatalogFailureEvent");
            Log.Error("----> InitializeWebCatalogFailureEvent");
            IsFatalFailure = false;
            FailureEncountered(IsFatalFailure);
        }

        /// <summary>
        /// The StartInstallCompleteEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs"/></param>
        private void StartInstallCompleteEvent(
                    object sender,
                    EventArgs args)
        {
            Log.Info("----> StartInstallCompleteEvent");
            // The installer signals that it is running through a named event taken from this
            // setting. IsInstallerRunning opens it by this exact name, so this must run before the
            // timer starts.
            m_eventName = ConfigurationManager.AppSettings["InstallerEventName"];
            if (Environment.OSVersion.Version.Major >= 6)
            {
                // On OS major version 6 and later the event name gets the Global\ prefix so it is
                // looked up in the global kernel-object namespace and not only in this session.
                // The installer's event can then be found across sessions.
                m_eventName = @"Global\" + m_eventName;
            }

            // Polls every 3000 ms. The handler lets m_tickerCount climb from 0 to 20 and exits on
            // the 21st tick, so the wait is about 21 × 3 s = 63 s unless the installer's event is
            // seen sooner.
            Timer(3000, 20);
        }

        /// <summary>
        /// The IsInstallerRunning
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsInstallerRunning()
        {
            EventWaitHandle eventWaitHandle = null;
            // Starts as true, so any outcome other than "not found" counts as the installer
            // running.
            bool result = true;
            try
            {
                Log.Info("Checking for event: {0}", m_eventName);
                // OpenExisting only succeeds if the installer has already created the named event.
                // Here the handle is only used as a test for existence and is closed right away.
                eventWaitHandle = EventWaitHandle.OpenExisting(m_eventName);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // A missing event means the installer has not started yet, so the poll keeps
                // going.
                result = false;
            }
            catch (UnauthorizedAccessException e)
            {
                // Access denied still shows the event exists, so the result stays true and the
                // installer counts as running.
                Log.Info("Unauthorized access: {0}", e.Message);
            }

            if (eventWaitHandle != null)
            {
                eventWaitHandle.Close();
            }
            return result;
        }

        /// <summary>
        /// The StartInstallFailedEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs{String}"/></param>
        private void StartInstallFailedEvent(
                    object sender,
                    EventArgs<string> args)
        {
            Log.Error("----> StartInstallFailedEvent");
            IsFatalFailure = true;
            FailureEncountered(IsFatalFailure);
        }

        /// <summary>
        /// The InstallCompleteEvent
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="EventArgs"/></param>
        private void InstallCompleteEvent(
                    object sender,
                    EventArgs args)
        {
            Log.Info("----> InstallCompleteEvent");
            // Only records completion here. Leaving the screen is driven by the installer-running
            // poll.
            IsInstallComplete = true;
        }

        /// <summary>
        /// The Handle
        /// </summary>
        /// <param name="message">The message<see cref="ExtensionActivityMessage"/></param>
        public void Handle(
                    ExtensionActivityMessage message)
        {
            if (message == null)
            {
                Log.Info("A Null ExtensionActivityMessage was received");
                return;
            }

            switch (message.CurrentExtensionActivity)
            {
                case ExtensionActivity.PromptForApproval:
                    PromptForApproval();
                    break;

                case ExtensionActivity.ExitSuccessful:
                // Both exit paths and a cancelled install launch end the same way, through
                // ExitSuccessful.
                case ExtensionActivity.ExitFailure:
                case ExtensionActivity.CancelInstallLaunch:
                    ExitSuccessful();
                    break;

                case ExtensionActivity.Retry:
                    Retry();
                    break;

                case ExtensionActivity.UserAgreedToLaunchWoobeSite:
                case ExtensionActivity.UserAgreedToCheckForUpdates:
                    // Either consent sets the same flag, and it is never cleared here. Every later
                    // retry then takes the online path.
                    m_userAllowedWebAccess = true;
                    Retry();
                    break;

                case ExtensionActivity.InstallSoftware:
                    IsOverlayViewVisible = false;
                    IsCurrentViewEnabled = true;
                    // Attaches the handlers again if a cancel or exit detached them, so install
                    // results are received.
                    if (!m_subscribedToEvents)
                    {
                        SubscribeToEvents();
                    }
                    InstallSoftware();
                    break;

                case ExtensionActivity.UserDisagreedToCheckForUpdates:
                case ExtensionActivity.UserDisagreedToDownload:
                    IsOverlayViewVisible = false;
                    IsCurrentViewEnabled = true;
                    StartLocalInstaller();
                    break;

                case ExtensionActivity.StartDownload:
                    IsOverlayViewVisible = false;
                    IsCurrentViewEnabled = true;
                    StartDownload();
                    break;

                case ExtensionActivity.CancelDownload:
                    CancelDownload();
                    break;

                case ExtensionActivity.CancelUpdateCheck:
                // Cancelling the website launch cancels the same catalog initialize as the update
                // check.
                case ExtensionActivity.CancelWoobeSiteLaunch:
                    CancelUpdateCheck();
                    break;

                default:
                    Log.Info("An unhandled message was received: {0}", message.CurrentExtensionActivity);
                    break;
            }
        }

        /// <summary>
        /// The Retry
        /// </summary>
        private void Retry()
        {
            IsOverlayViewVisible = false;
            IsCurrentViewEnabled = true;
            IsFatalFailure = false;
            // Attaches again after a cancel detached the handlers, so the new attempt's results
            // are not lost.
            if (!m_subscribedToEvents)
            {
                SubscribeToEvents();
            }

            // Without the user's consent to go online, no catalog is checked and the install
            // starts directly.
            if (!m_userAllowedWebAccess)
            {
                InstallSoftware();
                return;
            }

            // The UseWoobe setting chooses between opening the welcome site and a normal update
            // check.
            if(IsWoobeFlow())
            {
                LaunchWoobeUrl();
            }
            else
            {
                CheckForUpdates();
            }
            
        }

        /// <summary>
        /// The Handle
        /// </summary>
        /// <param name="message">The message<see cref="Contracts.Messages.ShellStateMessage"/></param>
        public void Handle(Contracts.Messages.ShellStateMessage message)
        {
            if (message == null)
            {
                // A null shell-state message is only logged and ignored.
                Log.Info("A Null ExtensionActivityMessage was received");
                return;
            }

            switch (message.CurrentState)
            {
                case Contracts.Messages.State.Activating:
                    
                    // The shell activating after a website launch ends this extension. Without a
                    // pending launch it only clears the flag.
                    if(_launchingWoobeUrl)
                    {
                       ExitSuccessful();                      
                    }
                    // Cleared in every case, so only the first shell-state message after a launch
                    // acts on it.
                    _launchingWoobeUrl = false;
                    break;

                case Contracts.Messages.State.ActivateFailed:
                    if(_launchingWoobeUrl)
                    {
                        // A failed shell activation during a website launch is shown as a
                        // non-fatal failure.
                        FailureEncountered(false);                       
                    }
                    _launchingWoobeUrl = false;
                    break;
            }
             
        }



    }
}
