/*
 * Overlay that offers the welcome site and, when the user agrees, publishes
 * UserAgreedToLaunchWoobeSite on the shared event aggregator. It has no properties and handles no
 * messages, so what happens next is up to the message's subscribers.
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
	/// <summary>Offers the welcome (WOOBE) site; UserAgree asks for it to be launched.</summary>
	[ExtensionScreen(TypeofExtension = ScreenType.InstanceUpdateExtensionOverlay)]
	[Export(typeof(IScreenMetadata))]
	[Export(typeof(IExtensionScreen))]
	public class WoobeOverlayViewModel : Screen, IExtensionScreen
	{
	    [Import]
	    private IEventAggregator m_eventAggregator;

	    private static readonly Logger Log = LogManager.GetLogger("InstanceUpdate.WoobeOverlayViewModel");

		public WoobeOverlayViewModel()
		{
			DisplayName = "WoobeOverlayViewModel";
			Log.Info("Created {0}", DisplayName);
		}

		protected override void OnActivate()
		{
			m_eventAggregator.Subscribe(this);
		}

		public void UserAgree()
		{
			// Only the activity is set, and no site address travels with this message.
			var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.UserAgreedToLaunchWoobeSite };
			m_eventAggregator.Publish(extensionActivity);
		}
	}
}
