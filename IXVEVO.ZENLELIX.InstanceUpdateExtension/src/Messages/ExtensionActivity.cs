/*
 * Defines a plain enum of activity codes, numbered from zero in declaration order.
 */
namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Messages
{
	/// <summary>
	/// Inserting or reordering values shifts every later number, so stored or compared integers
	/// would change.
	/// </summary>
	public enum ExtensionActivity
	{
		LaunchWebsite,
		UserAgreedToLaunchWoobeSite,
		ExitSuccessful,
		ExitFailure,
		UpdateProgress,
		SetupFailure,
		StartDownload,
		InstallComplete,
		UserAgreedToCheckForUpdates,
		UserDisagreedToCheckForUpdates,
		UserAgreedToDownload,
		UserDisagreedToDownload,
		PromptForApproval,
		InstallSoftware,
		Retry,
		CancelDownload,
		CancelUpdateCheck,
		CancelInstallLaunch,
		CancelWoobeSiteLaunch,
		Failure,
		FatalFailure,
        UpdateInfo
	}
}
