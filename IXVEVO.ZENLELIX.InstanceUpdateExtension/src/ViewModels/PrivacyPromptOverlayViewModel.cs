/*
 * Shows an overlay that asks the user whether to check for updates and turns each answer into a
 * message on the shared event aggregator. Button handlers publish ExtensionActivityMessage or
 * ActivityMessage objects instead of acting directly, so other subscribers decide what happens
 * next. OnActivate subscribes the screen, so it receives ExtensionActivityMessages only after
 * activation.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;
using Caliburn.Micro;
using Caliburn.Micro.Recipes.Filters.Framework;
using IXVEVO.ZENLELIX.Contracts;
using IXVEVO.ZENLELIX.Contracts.Messages;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.Interfaces;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.Messages;
using IXVEVO.ZENLELIX.Localization.Resources;

using System.ComponentModel.Composition;

using NLog;
using LogManager = NLog.LogManager;
namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.ViewModels
{
	/// <summary>A version of the welcome screen to be used with the RalviRa overlay</summary>
	[Export(typeof(IExtensionScreen))]
	[Export(typeof(IScreenMetadata))]
	[ExtensionScreen(TypeofExtension = ScreenType.InstanceUpdateExtensionOverlay)]
	public class PrivacyPromptOverlayViewModel : Screen, IExtensionScreen, ICanBeBusy, IHandle<ExtensionActivityMessage>
	{
	    /// <summary>
	    /// Set by MEF composition, not by the constructor, so every method that uses it expects the
	    /// object to be composed first.
	    /// </summary>
	    [Import]
	    private IEventAggregator m_eventAggregator;

        private static readonly Logger Log = LogManager.GetLogger("InstanceUpdate.PrivacyPromptOverlayViewModel");

		private bool m_isBusy;
		
		public PrivacyPromptOverlayViewModel()
		{
			DisplayName = "PrivacyPromptOverlayViewModel";
			Log.Info("Created {0}", DisplayName);
		}

		/// <summary>
		/// Subscribing here, not in the constructor, means messages published before activation
		/// never reach Handle.
		/// </summary>
		protected override void OnActivate()
        {
            m_eventAggregator.Subscribe(this);
        }

		public bool IsBusy
        {
			get { return m_isBusy; }
            set 
            { 
                // Raising the change notification lets bound views update their busy state.
                m_isBusy = value;
                NotifyOfPropertyChange(() => IsBusy);
            }
		}

        public void UserAgree()
        {
            // Publishing instead of calling lets whichever subscriber drives the extension choose
            // the next step.
            var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.UserAgreedToCheckForUpdates };
            m_eventAggregator.Publish(extensionActivity);
        }

        public void UserDisagree()
        {
             var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.UserDisagreedToCheckForUpdates};
            m_eventAggregator.Publish(extensionActivity);
        }

        /// <summary>
        /// Call other visible website in User default browser.
        /// </summary>
        /// <param name="uri"> Uri of website to be visited.</param>
        [Async]
        public void LaunchWebSite(string uri)
        {
            // The uri is passed through without checks, and opening it is left to whichever
            // subscriber handles the ActivityMessage.
            var activityData = new ActivityData { Websiteurl = uri };
            var activityMessage = new ActivityMessage { CurrentActivity = Activity.VisitWebsite, CurrentActivityData = activityData };
            m_eventAggregator.Publish(activityMessage);

        }

		// IHandle implementation
		public void Handle(ExtensionActivityMessage message)
		{
			// Null messages are logged and ignored, and non-null ones cause no change either.
			if (message == null)
			{
				Log.Info("A Null ExtensionActivityMessage was received");
				return;
			}
		}

	    /// <summary>
	    /// Both test-mode hooks leave this screen's state unchanged.
	    /// </summary>
	    public void TestModeConfigure()
		{
		}

	    public void TestModeDefault()
		{
		}
	}
}
