/*
 * Checks the core catalog against a test catalog service that WebServiceRun starts with a chosen
 * data file. It covers the update check, which picks the web package only when it is newer,
 * failures when the service or the package URL does not answer, downloads with progress, a package
 * that does not match, cancellation, and reuse of a package already downloaded. Each test composes
 * its events from the running service and reads outcomes in order with Next, so the service is
 * disposed only after the asserts, except where a dead service is the point.
 */
using System.IO;
using System.Linq;
using IXVEVO.ZENLELIX.InstanceUpdateCore;
using Microsoft.Win32;
using Xunit;

namespace IXVEVO.ZENLELIX.Tests.Core
{
    public class WebCatalogTests
    {
        public WebCatalogTests()
        {
            // Restores the media files, which some tests delete or rewrite.
            Media.Prepare();
        }

        /// <summary>
        /// Size of the repository's installer.exe, the package the default test data offers; the
        /// web product's PackageSize must equal it.
        /// </summary>
        static long PackageLength => new FileInfo(Path.Combine(Media.Repository, "media", "installer.exe")).Length;

        [Fact]
        public void UpdateCheckChoosesTheWebPackageOnlyWhenItIsNewer()
        {
            using (var web = new WebServiceRun())
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeComplete", events.Next());
                Assert.Equal(CatalogType.hpuWeb, events.Type);
                Assert.Equal("1.1.0.0", events.Product.Version);
                Assert.Equal((ulong)PackageLength, events.Product.PackageSize);
            }
            // current.xml offers nothing newer, so the local catalog is kept and no size is
            // reported.
            using (var web = new WebServiceRun(WebServiceRun.TestData("current.xml")))
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeComplete", events.Next());
                Assert.Equal(CatalogType.local, events.Type);
                Assert.Null(events.Product.PackageSize);
            }
            // An unreadable catalog answer does not fail initialization; it falls back to the
            // local catalog.
            using (var web = new WebServiceRun(WebServiceRun.TestData("malformed.xml")))
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeComplete", events.Next());
                Assert.Equal(CatalogType.local, events.Type);
            }
        }

        [Fact]
        public void UpdateCheckReportsAWebCatalogFailureWhenTheCatalogServiceDoesNotAnswer()
        {
            using (var web = new WebServiceRun())
            {
                // Points CatalogServiceURL under HKLM at a closed address so the catalog service
                // call cannot connect. That case reports InitializeWebCatalogFailure instead of
                // falling back.
                using (var key = Registry.LocalMachine.CreateSubKey(@"Software\MellaDor\HPUWebServices"))
                {
                    key.SetValue("CatalogServiceURL", CatalogEvents.ClosedAddress() + "CatalogService.asmx");
                }
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeWebCatalogFailure", events.Next());
            }
        }

        [Fact]
        public void WebCatalogPicksTheNewestPackageOfThisProductAndReusesADownloadedOne()
        {
            using (var web = new WebServiceRun(WebServiceRun.TestData("several.xml")))
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeComplete", events.Next());
                Assert.Equal(CatalogType.hpuWeb, events.Type);
                Assert.Equal("1.2.0.0", events.Product.Version);
                Assert.Contains("/packages/5002/", events.Manager.Catalog.DownloadPackagePath);

                // A file at the install path makes the next initialization treat the package as
                // already downloaded: the same version, but no size and no download path.
                File.Copy(Media.Installer, events.Manager.Catalog.InstallPackagePath);
                var again = web.Compose();
                again.Manager.Initialize(false);
                Assert.Equal("InitializeComplete", again.Next());
                Assert.Equal("1.2.0.0", again.Product.Version);
                Assert.Null(again.Product.PackageSize);
                Assert.Null(again.Manager.Catalog.DownloadPackagePath);
            }
        }

        [Fact]
        public void DownloadWritesThePackageWithProgress()
        {
            using (var web = new WebServiceRun())
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeComplete", events.Next());
                events.Manager.DownloadPackage();
                Assert.Equal("DownloadPackageComplete", events.Next());
                // Progress arrives on another thread, hence the lock, and it may reach 100 after
                // the completion event, hence the wait.
                Wait.Until(() => { lock (events.Progress) return events.Progress.Contains(100); }, "progress to the end");
                Assert.Equal(File.ReadAllBytes(Media.Installer), File.ReadAllBytes(events.Manager.Catalog.InstallPackagePath));
            }
            // The data describes a three-byte package. Overwriting the served installer.exe
            // afterwards with different bytes makes the download disagree with the catalog, so it
            // fails and leaves no file at the install path.
            using (var web = new WebServiceRun(WebServiceRun.DataWithPackage("iu-changed-package", new byte[] { 1, 2, 3 })))
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeComplete", events.Next());
                File.WriteAllBytes(Path.Combine(Path.GetDirectoryName(web.Server.DataFile), "installer.exe"), new byte[] { 3, 2, 1 });
                events.Manager.DownloadPackage();
                Assert.Equal("DownloadPackageFailure", events.Next());
                Assert.False(File.Exists(events.Manager.Catalog.InstallPackagePath));
            }
        }

        [Fact]
        public void DownloadFailsWhenThePackageUrlDoesNotAnswer()
        {
            // Not in a using block: the service is disposed after initialization, so the package
            // URL found then no longer answers.
            var web = new WebServiceRun();
            var events = web.Compose();
            events.Manager.Initialize(false);
            Assert.Equal("InitializeComplete", events.Next());
            web.Dispose();
            events.Manager.DownloadPackage();
            Assert.Equal("DownloadPackageFailure", events.Next());
        }

        [Fact]
        public void CancelDuringTheDownloadEndsIt()
        {
            // slow.xml keeps the download running long enough to cancel it once some progress has
            // arrived.
            using (var web = new WebServiceRun(WebServiceRun.TestData("slow.xml")))
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeComplete", events.Next());
                events.Manager.DownloadPackage();
                Wait.Until(() => { lock (events.Progress) return events.Progress.Count > 0; }, "download under way");
                events.Manager.CancelDownloadPackage();
                Assert.Equal("DownloadPackageCancelComplete", events.Next());
            }
        }

        [Fact]
        public void CancelInitializeReportsItsEnd()
        {
            using (var web = new WebServiceRun())
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                // Cancels straight after Initialize; the only requirement is that
                // InitializeCancelComplete comes next.
                events.Manager.CancelInitialize();
                Assert.Equal("InitializeCancelComplete", events.Next());
            }
        }

        [Fact]
        public void InitializeFailsWhenTheMediaConfigIsIncompleteOrNeitherCatalogKnowsTheProduct()
        {
            // Commenting out the Models element leaves the media config without models, which
            // local initialization reports as InitializeFailure.
            File.WriteAllText(Media.InstallerConfig, File.ReadAllText(Media.InstallerConfig).Replace("<Models>", "<!--").Replace("</Models>", "-->"));
            var local = new CatalogEvents();
            local.Manager.Initialize(true);
            Assert.Equal("InitializeFailure", local.Next());

            // Without any media config the web catalog has no product to match either, so
            // initialization fails there too.
            File.Delete(Media.InstallerConfig);
            using (var web = new WebServiceRun())
            {
                var events = web.Compose();
                events.Manager.Initialize(false);
                Assert.Equal("InitializeFailure", events.Next());
            }
        }
    }
}
