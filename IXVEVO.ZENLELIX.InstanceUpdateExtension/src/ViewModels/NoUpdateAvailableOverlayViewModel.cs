/*
 * Overlay that tells the user the media's software is current; Ok publishes an InstallSoftware
 * message on the shared event aggregator for whichever subscriber handles it.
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
	/// <summary>Tells that the software on the media is up to date; Ok goes on to install it.</summary>
	[ExtensionScreen(TypeofExtension = ScreenType.InstanceUpdateExtensionOverlay)]
	[Export(typeof(IScreenMetadata))]
	[Export(typeof(IExtensionScreen))]
	public class NoUpdateAvailableOverlayViewModel : Screen, IExtensionScreen
	{
	    [Import]
	    private IEventAggregator m_eventAggregator;

	    private static readonly Logger Log = LogManager.GetLogger("InstanceUpdate.NoUpdateAvailableOverlayViewModel");

		public NoUpdateAvailableOverlayViewModel()
		{
			DisplayName = "NoUpdateAvailableOverlayViewModel";
			Log.Info("Created {0}", DisplayName);
		}

		protected override void OnActivate()
		{
			m_eventAggregator.Subscribe(this);
		}

		/// <summary>
		/// A Button named Ok in the view calls this parameterless method, and nothing here waits
		/// for or checks any reply.
		/// </summary>
		public void Ok()
		{
			var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.InstallSoftware };
			m_eventAggregator.Publish(extensionActivity);
		}
	}
}
