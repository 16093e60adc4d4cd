/*
 * Runs the extension's whole update path through ExtensionRun against the test web service. It
 * covers the offer with its version and size, the up-to-date overlay, agreeing, which downloads
 * with progress and then installs, and declining, which installs from the media without the web.
 * Reaching the install shows up as ExtensionRun.Installing, which is set when the install screen
 * becomes current on a thread other than the test's.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using IXVEVO.ZENLELIX.InstanceUpdateCore;
using IXVEVO.ZENLELIX.InstanceUpdateExtension.ViewModels;
using Xunit;

namespace IXVEVO.ZENLELIX.Tests.Extension
{
    public class UpdateFlowTests
    {
        public UpdateFlowTests()
        {
            Media.Prepare();
        }

        [Fact]
        public void UpdateCheckOffersTheNewerWebPackageWithItsVersionAndSize()
        {
            // 1572864 bytes are offered and shown as 1.5, so the offer's size is given in units of
            // 1024 × 1024 bytes.
            using (var web = new WebServiceRun(WebServiceRun.DataWithPackage("iu-big-package", new byte[1572864])))
            {
                var run = new ExtensionRun(web.Server.BaseUrl);
                // The privacy prompt is the first overlay shown, before any check.
                Assert.Equal("PrivacyPromptOverlayViewModel", run.Overlay);
                run.Screen<PrivacyPromptOverlayViewModel>().UserAgree();
                Wait.Until(() => run.Overlay == "UpdateAvailableOverlayViewModel", "update offered");
                var offer = run.Screen<UpdateAvailableOverlayViewModel>();
                Assert.Equal("1.1.0.0", offer.Version);
                Assert.Equal(1.5, offer.PackageSize);
                Assert.True(run.Extension.IsOverlayViewVisible);
            }
        }

        [Fact]
        public void UpdateCheckWithNothingNewerShowsUpToDate()
        {
            using (var web = new WebServiceRun(WebServiceRun.TestData("current.xml")))
            {
                var run = new ExtensionRun(web.Server.BaseUrl);
                run.Screen<PrivacyPromptOverlayViewModel>().UserAgree();
                Wait.Until(() => run.Overlay == "NoUpdateAvailableOverlayViewModel", "up to date");
            }
        }

        [Fact]
        public void AgreeingToTheUpdateDownloadsItWithProgressThenInstalls()
        {
            using (var web = new WebServiceRun())
            {
                var run = new ExtensionRun(web.Server.BaseUrl);
                run.Screen<PrivacyPromptOverlayViewModel>().UserAgree();
                Wait.Until(() => run.Overlay == "UpdateAvailableOverlayViewModel", "update offered");
                var download = run.Screen<DownloadViewModel>();
                var progress = new List<int>();
                // Progress changes come from the catalog's thread, so the list is locked both
                // where it is filled and where it is read.
                download.PropertyChanged += (s, e) => { lock (progress) progress.Add(download.Progress); };
                run.Screen<UpdateAvailableOverlayViewModel>().UserAgree();
                // The install must begin within 45 seconds of agreeing.
                Assert.True(run.Installing.Wait(45000), "never installed");
                Wait.Until(() => { lock (progress) return progress.Contains(100); }, "progress shown to the end");
                Assert.Equal(File.ReadAllBytes(Media.Installer), File.ReadAllBytes(run.Manager.Catalog.InstallPackagePath));

                // A second run finds the package already at the install path. It installs without
                // offering the update again and keeps the overlay view hidden.
                var again = new ExtensionRun(web.Server.BaseUrl);
                again.Screen<PrivacyPromptOverlayViewModel>().UserAgree();
                Assert.True(again.Installing.Wait(45000), "never installed the downloaded package");
                Thread.Sleep(1000); // what the catalog's thread does after starting the download
                Assert.Equal("PrivacyPromptOverlayViewModel", again.Overlay);
                Assert.False(again.Extension.IsOverlayViewVisible);
            }
        }

        [Fact]
        public void DecliningTheUpdateCheckInstallsFromTheMediaWithoutTheWeb()
        {
            // Declining the prompt skips the update check. Even with no internet, the media
            // installer is used and nothing is downloaded.
            var run = new ExtensionRun(CatalogEvents.ClosedAddress());
            run.Screen<PrivacyPromptOverlayViewModel>().UserDisagree();
            Assert.True(run.Installing.Wait(45000), "never installed");
            Assert.Equal(Media.Installer, run.Manager.Catalog.InstallPackagePath);
            Assert.Null(run.Manager.Catalog.DownloadPackagePath);
            Assert.False(run.Extension.IsOverlayViewVisible);
        }
    }
}
