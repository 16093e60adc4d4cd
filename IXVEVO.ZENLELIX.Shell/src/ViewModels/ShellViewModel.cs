/*
 * Root window model that starts the enabled extensions and serves their requests over the event
 * aggregator. Activation registers the shell's strings, sets the title from the install
 * configuration and subscribes, then activates the extensions in Priority and Order sequence.
 * ActivityMessages change the title or open a website, and website requests are answered with a
 * ShellStateMessage. An ExtensionExit state closes the shell, and closing ends the system event
 * created at activation.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using IXVEVO.ZENLELIX.Contracts;
using IXVEVO.ZENLELIX.Contracts.Messages;
using IXVEVO.ZENLELIX.Localization;
using IXVEVO.ZENLELIX.Localization.Resources;
using IXVEVO.ZENLELIX.Shell.Framework;
using IXVEVO.ZENLELIX.Shell.Utility;
using NLog;

namespace IXVEVO.ZENLELIX.Shell.ViewModels
{
    /// <summary>
    /// The shell's root view model: conducts the enabled extensions, opens the websites they ask
    /// for and closes when one exits.
    /// </summary>
    [Export(typeof(IShell))]
    public class ShellViewModel : Conductor<IExtension>.Collection.OneActive, IShell, IHandle<ActivityMessage>, IHandle<ExtensionStateMessage>
    {
        private static readonly Logger Log = NLog.LogManager.GetLogger("ZENLELIXShell.ShellViewModel");

        [Import]
        private IEventAggregator m_eventAggregator;

        [Import]
        private IUtility m_utility;

        [Import]
        private IWebLauncher m_webLauncher;

        [ImportMany]
        private Lazy<IExtension, IExtensionMetadata>[] m_extensions;

        private CreateSystemEvent m_systemEvent;

        public ShellViewModel()
        {
            // The conductor's CanClose consults this strategy to decide whether its extensions may
            // close.
            CloseStrategy = new ApplicationCloseStrategy();
        }

        protected override void OnActivate()
        {
            ResourceManagerService.RegisterManager("UIStrings", UIStrings.ResourceManager, true);
            m_utility.GetCommandLineArgs();
            DisplayName = m_utility.GetInstallConfigInfo();
            m_systemEvent = new CreateSystemEvent();
            // Subscribing before any extension is activated means messages they publish while
            // activating already reach this shell.
            m_eventAggregator.Subscribe(this);

            // Disabled entries are filtered out before Value is read, so they are never created.
            // For example, Priority 1 Order 5 is activated before Priority 2 Order 0.
            var enabled = m_extensions
                .Where(x => x.Metadata.IsEnabled)
                .OrderBy(x => x.Metadata.Priority)
                .ThenBy(x => x.Metadata.Order);
            foreach (var extension in enabled)
            {
                Log.Info("Activating extension {0}", extension.Value.DisplayName);
                // With one active item, each activation deactivates the previous one, so the last
                // extension in the sequence ends up active.
                ActivateItem(extension.Value);
            }
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (close)
            {
                m_systemEvent.CloseEvent();
            }
        }

        public void Handle(ActivityMessage message)
        {
            switch (message.CurrentActivity)
            {
                case Activity.ChangeTitle:
                    DisplayName = message.CurrentActivityData.WindowTitle;
                    break;
                case Activity.LaunchWebsite:
                case Activity.VisitWebsite:
                    var url = message.CurrentActivityData.Websiteurl;
                    // The && skips LaunchSite when the site can't be reached; either way, a
                    // ShellStateMessage reports Activating or ActivateFailed.
                    bool opened = m_webLauncher.CanConnectToSite(url) && m_webLauncher.LaunchSite(url);
                    m_eventAggregator.Publish(new ShellStateMessage { CurrentState = opened ? State.Activating : State.ActivateFailed });
                    break;
            }
        }

        public void Handle(ExtensionStateMessage message)
        {
            if (message.CurrentState == State.ExtensionExit)
            {
                Log.Info("Extension {0} exited, closing", message.Sender);
                TryClose();
            }
        }
    }
}
