/*
 * Drives the InstanceUpdate extension through ExtensionRun into its failure overlay: no internet,
 * a missing media config, and cancelling the update check or the download. After the privacy
 * prompt is agreed, each test waits for the overlay's display name, since the work runs off the
 * test thread. It then checks the FailureOverlayViewModel flags and what Retry or Cancel do.
 */
using System.IO;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.ViewModels;
using Xunit;

namespace IXVEVO.ZENLELIX.Tests.Extension
{
    public class FailureFlowTests
    {
        public FailureFlowTests()
        {
            Media.Prepare();
        }

        [Fact]
        public void NoInternetFailsAndRetryChecksAgain()
        {
            using (var web = new WebServiceRun())
            {
                // The internet check goes to a closed address while the service is running. The
                // failure is therefore not fatal, and Retry can succeed once the check points at
                // the service.
                var run = new ExtensionRun(CatalogEvents.ClosedAddress());
                run.Screen<PrivacyPromptOverlayViewModel>().UserAgree();
                Wait.Until(() => run.Overlay == "FailureOverlayViewModel", "failure shown");
                var failure = run.Screen<FailureOverlayViewModel>();
                Assert.True(failure.IsFailure);
                Assert.False(failure.IsFatalFailure);

                // Changing the address on the same manager before Retry lets the second check
                // pass.
                run.Manager.InternetCheckAddress = web.Server.BaseUrl;
                failure.Retry();
                Wait.Until(() => run.Overlay == "UpdateAvailableOverlayViewModel", "update offered on retry");
            }
        }

        [Fact]
        public void FailedInitializationIsFatalAndCancelExits()
        {
            // Without the media config the failure is fatal. The flags may settle after the
            // overlay first appears, hence the wait on both of them.
            File.Delete(Media.InstallerConfig);
            using (var web = new WebServiceRun())
            {
                var run = new ExtensionRun(web.Server.BaseUrl);
                run.Screen<PrivacyPromptOverlayViewModel>().UserAgree();
                Wait.Until(() => run.Overlay == "FailureOverlayViewModel", "failure shown");
                var failure = run.Screen<FailureOverlayViewModel>();
                Wait.Until(() => failure.IsFatalFailure && !failure.IsFailure, "fatal failure");

                // Cancel on a fatal failure exits the extension; ExtensionRun sets Exited when it
                // sees the ExtensionExit message.
                failure.Cancel();
                Assert.True(run.Exited.IsSet);
            }
        }

        [Fact]
        public void CancellingTheUpdateCheckEndsInTheFailureOverlay()
        {
            using (var web = new WebServiceRun())
            {
                var run = new ExtensionRun(web.Server.BaseUrl);
                run.Screen<PrivacyPromptOverlayViewModel>().UserAgree();
                // Cancelled straight after agreeing, before the check can finish; the extension
                // must also end up not busy.
                run.Screen<DownloadViewModel>().CancelUpdateCheck();
                Wait.Until(() => run.Overlay == "FailureOverlayViewModel", "failure shown");
                Assert.True(run.Screen<FailureOverlayViewModel>().IsFailure);
                Assert.False(run.Extension.IsBusy);
            }
        }

        [Fact]
        public void CancellingTheDownloadEndsInTheFailureOverlay()
        {
            using (var web = new WebServiceRun(WebServiceRun.TestData("slow.xml")))
            {
                var run = new ExtensionRun(web.Server.BaseUrl);
                run.Screen<PrivacyPromptOverlayViewModel>().UserAgree();
                Wait.Until(() => run.Overlay == "UpdateAvailableOverlayViewModel", "update offered");
                run.Screen<UpdateAvailableOverlayViewModel>().UserAgree();
                var download = run.Screen<DownloadViewModel>();
                // Waiting for progress makes sure the download has started before it is cancelled.
                Wait.Until(() => download.Progress > 0, "download under way");
                download.CancelDownload();
                Wait.Until(() => run.Overlay == "FailureOverlayViewModel", "failure shown");
                // Installing is set only when the install screen becomes current, so this shows
                // the install never began.
                Assert.False(run.Installing.IsSet);
            }
        }
    }
}
