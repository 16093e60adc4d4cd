/*
 * Main update screen that shows the download's percentage and turns its two cancel buttons into
 * messages on the shared event aggregator. It subscribes when activated, so UpdateProgress
 * messages published elsewhere set Progress, and the change notice refreshes the bound view. The
 * cancel messages it publishes itself also come back to its own Handle, which ignores them.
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
	/// <summary>The base view: shows the progress of the update check and of the download.</summary>
	[ExtensionScreen(TypeofExtension = ScreenType.InstanceUpdateExtensionMain)]
	[Export(typeof(IScreenMetadata))]
	[Export(typeof(IExtensionScreen))]
	public class DownloadViewModel : Screen, IExtensionScreen, IHandle<ExtensionActivityMessage>
	{
	    [Import]
	    private IEventAggregator m_eventAggregator;

	    private static readonly Logger Log = LogManager.GetLogger("InstanceUpdate.DownloadViewModel");

		private int m_progress;

		public DownloadViewModel()
		{
			DisplayName = "DownloadViewModel";
			Log.Info("Created {0}", DisplayName);
		}

		protected override void OnActivate()
		{
			// Subscribing again on a later activation adds no second entry, so each message is
			// still handled once.
			m_eventAggregator.Subscribe(this);
		}

		/// <summary>
		/// The download's progress in percent, from the UpdateProgress messages.
		/// </summary>
		public int Progress
		{
			get { return m_progress; }
			set
			{
				m_progress = value;
				NotifyOfPropertyChange(() => Progress);
			}
		}

		public void CancelDownload()
		{
			var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.CancelDownload };
			m_eventAggregator.Publish(extensionActivity);
		}

		public void CancelUpdateCheck()
		{
			var extensionActivity = new ExtensionActivityMessage { CurrentExtensionActivity = ExtensionActivity.CancelUpdateCheck };
			m_eventAggregator.Publish(extensionActivity);
		}

		public void Handle(ExtensionActivityMessage message)
		{
			// Any other activity leaves Progress unchanged, including CancelDownload and
			// CancelUpdateCheck.
			if (message != null && message.CurrentExtensionActivity == ExtensionActivity.UpdateProgress)
			{
				Progress = message.CurrentActivityData.Progress;
			}
		}
	}
}
