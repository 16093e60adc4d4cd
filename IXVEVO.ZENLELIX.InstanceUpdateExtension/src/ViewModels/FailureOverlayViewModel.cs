using System;
using System.Windows.Threading;
using Caliburn.Micro;
using Caliburn.Micro.Recipes.Filters.Framework;
using IXVEVO.ZENLELIX.Contracts;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.Interfaces;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.Messages;
using IXVEVO.ZENLELIX.Localization.Resources;

using System.ComponentModel.Composition;

using NLog;
using LogManager = NLog.LogManager;
namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.ViewModels
{
	[ExtensionScreen(TypeofExtension = ScreenType.InstanceUpdateExtensionOverlay)]
	[Export(typeof(IScreenMetadata))]
	[Export(typeof(IExtensionScreen))]
	public class FailureOverlayViewModel: Screen, IExtensionScreen, ICanBeBusy, IHandle<ExtensionActivityMessage>
	{
	    [Import]
	    private IEventAggregator m_eventAggregator;

	    private static readonly Logger Log = LogManager.GetLogger("InstanceUpdate.FailureOverlayViewModel");

		private bool m_isBusy;
		private bool m_isFailure;
		private bool m_isFatalFailure;
		
        /// <summary>
        /// Default constructor
        /// </summary>
        public FailureOverlayViewModel()
		{
			DisplayName = "FailureOverlayViewModel";
			Log.Info("Created {0}", DisplayName);
		}

        /// <summary>
        /// On Activate event handler. Subscribes the event aggregator on activating the screen.
        /// </summary>
		protected override void OnActivate()
        {
            // The MEF import is not available in the constructor, so subscribing waits until
            // activation; the view then opens in the ordinary failure state until a message says
            // otherwise.
            m_eventAggregator.Subscribe(this);
			IsFailure = true;
			IsFatalFailure = false;
        }
		

		public bool IsBusy
        {
			get { return m_isBusy; }
            set 
            { 
                m_isBusy = value;
                NotifyOfPropertyChange(() => IsBusy);
            }
		}
		
        /// <summary>
        /// Boolean variable participating in the general failure message
        /// </summary>
		public bool IsFailure
		{
			get { return m_isFailure; }
			set 
			{
				m_isFailure = value;
                NotifyOfPropertyChange(() => IsFailure);
			}
		}

        /// <summary>
        /// Boolean variable participating in the fatal failure message
        /// </summary>
		public bool IsFatalFailure
		{
			get { return m_isFatalFailure; }
			set 
			{
				m_isFatalFailure = value;
                NotifyOfPropertyChange(() => IsFatalFailure);
			}
		}

        /// <summary>
        /// Handler for the cancel button.  Sends a ExtensionActivityMessages with the 
        /// apprpriate activity type
        /// </summary>
		public void Cancel()
		{
            // Cancel reports ExitFailure, regardless of whether the ordinary or the fatal failure
            // message is showing.
            var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.ExitFailure };
            m_eventAggregator.Publish(extensionActivity);
		}

        /// <summary>
        /// Handler for the retry button.  Sends a ExtensionActivityMessages with the 
        /// apprpriate activity type
        /// </summary>
		public void Retry()
		{
            var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.Retry };
            m_eventAggregator.Publish(extensionActivity);
		}


        /// <summary>
        /// Handler for the continue button.  Sends a ExtensionActivityMessages with the 
        /// apprpriate activity type
        /// </summary>
		public void Continue()
		{
            // Continue publishes InstallSoftware, so from the failure screen the flow moves on to
            // installation rather than stopping.
            var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.InstallSoftware };
            m_eventAggregator.Publish(extensionActivity);
		}
		
		// IHandle implementation

        /// <summary>
        /// Method to handle the ExtensionActivityMessages when it is published to this
        /// view model
        /// </summary>
        /// <param>
        /// name="message" <see cref="ExtensionActivityMessage" /> the message that was published
        /// to this view model
        /// </param>
		public void Handle(ExtensionActivityMessage message)
		{
			if (message == null)
			{
				Log.Info("A Null ExtensionActivityMessage was received");
				return;
			}

			// Only Failure and FatalFailure change the view; any other activity, including those
			// this screen publishes itself, falls through to the default and is ignored.
			switch(message.CurrentExtensionActivity)
			{
				case ExtensionActivity.FatalFailure:
					Log.Info("----> {0} - CurrentExtensionActivity: {1}", DisplayName, message.CurrentExtensionActivity);
					// Both flags are set in every branch so the view never shows the general and
					// fatal messages at once; setting only one would leave the earlier state
					// visible.
					IsFatalFailure = true;
					IsFailure = false;
					break;
				case ExtensionActivity.Failure:
					Log.Info("----> {0} - CurrentExtensionActivity: {1}", DisplayName, message.CurrentExtensionActivity);
					IsFatalFailure = false;
					IsFailure = true;
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// Handler for the extension's "Configure" TestingMode state
        /// </summary>
		public void TestModeConfigure()
		{
			// Configure mode forces the fatal layout and Default mode the ordinary one, mirroring
			// the FatalFailure and Failure cases in Handle.
			IsFailure = false;
			IsFatalFailure = true;
		}

        /// <summary>
        /// Handler for the extension's "Default" TestingMode state
        /// </summary>
		public void TestModeDefault()
		{
			IsFailure = true;
			IsFatalFailure = false;
		}
}
}
