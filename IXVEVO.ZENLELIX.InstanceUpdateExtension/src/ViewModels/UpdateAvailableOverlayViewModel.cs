/*
 * Overlay that shows a found update's version and size and reports the user's answer. An
 * UpdateInfo message copies both values into properties whose change notices refresh the bound
 * view. The agree and disagree buttons publish StartDownload or UserDisagreedToDownload on the
 * shared event aggregator.
 */
using Caliburn.Micro;
using IXVEVO.ZENLELIX.Contracts;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.Interfaces;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.Messages;

using System.ComponentModel.Composition;

using NLog;
using LogManager = NLog.LogManager;
namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.ViewModels
{
	/// <summary>Offers the newer package found on the web: its version and its size in MiB.</summary>
	[ExtensionScreen(TypeofExtension = ScreenType.InstanceUpdateExtensionOverlay)]
	[Export(typeof(IScreenMetadata))]
	[Export(typeof(IExtensionScreen))]
	public class UpdateAvailableOverlayViewModel : Screen, IExtensionScreen, IHandle<ExtensionActivityMessage>
	{
	    [Import]
	    private IEventAggregator m_eventAggregator;

	    private static readonly Logger Log = LogManager.GetLogger("InstanceUpdate.UpdateAvailableOverlayViewModel");

		private string m_version;
		/// <summary>
		/// Copied from the message as it arrives, with no unit conversion in this class.
		/// </summary>
		private double m_packageSize;

		public UpdateAvailableOverlayViewModel()
		{
			DisplayName = "UpdateAvailableOverlayViewModel";
			Log.Info("Created {0}", DisplayName);
		}

		protected override void OnActivate()
		{
			m_eventAggregator.Subscribe(this);
		}

		public string Version
		{
			get { return m_version; }
			set
			{
				m_version = value;
				NotifyOfPropertyChange(() => Version);
			}
		}

		/// <summary>
		/// The package's size in MiB.
		/// </summary>
		public double PackageSize
		{
			get { return m_packageSize; }
			set
			{
				m_packageSize = value;
				NotifyOfPropertyChange(() => PackageSize);
			}
		}

		/// <summary>
		/// View buttons named UserAgree and UserDisagree call these methods; each message carries
		/// only the activity and no ActivityData.
		/// </summary>
		public void UserAgree()
		{
			var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.StartDownload };
			m_eventAggregator.Publish(extensionActivity);
		}

		public void UserDisagree()
		{
			var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.UserDisagreedToDownload };
			m_eventAggregator.Publish(extensionActivity);
		}

		public void Handle(ExtensionActivityMessage message)
		{
			// Only UpdateInfo is taken; the StartDownload and UserDisagreedToDownload messages
			// this screen publishes reach it too and are ignored.
			if (message != null && message.CurrentExtensionActivity == ExtensionActivity.UpdateInfo)
			{
				Version = message.CurrentActivityData.Version;
				PackageSize = message.CurrentActivityData.PackageSize;
			}
		}
	}
}
