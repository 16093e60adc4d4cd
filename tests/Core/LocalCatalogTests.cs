/*
 * Checks the core catalog when it works from the media folder alone. It covers the installer
 * config read from the media XML, initialization that reports the media product, a download that
 * finishes without any transfer, and an install that runs the media installer. Each test drives
 * the Manager of a fresh CatalogEvents and reads the resulting events back with Next, in the order
 * they are asserted.
 */
using System;
using System.IO;
using IXVEVO.ZENLELIX.InstanceUpdateCore;
using Xunit;

namespace IXVEVO.ZENLELIX.Tests.Core
{
    public class LocalCatalogTests
    {
        public LocalCatalogTests()
        {
            // xUnit builds a new instance for each test, so Media.Prepare recopies
            // InstallerConfig.xml and installer.exe and deletes the recorded arguments before
            // every test, undoing any file a test deleted.
            Media.Prepare();
        }

        [Fact]
        public void InstallerConfigReadsTheMediaFileAndStaysEmptyWithoutIt()
        {
            var config = new CatalogEvents().Container.GetExportedValue<IInstallerConfig>();
            config.Initialize();
            Assert.Equal("Sample Printer", config.ProductName);
            Assert.Equal("SP100-INSTANCE", config.InstanceId);
            Assert.Equal("1.0.0.0", config.InstanceVersion);
            Assert.Equal("2026-01-15", config.InstanceDateCode);
            Assert.Equal(new[] { "Sample Printer 100" }, config.ModelNameList);
            Assert.Equal("http://welcome.example/setup", config.WoobeUrl);

            // With the media config gone, a fresh config instance must leave every field null
            // rather than throw or keep values from the earlier read.
            File.Delete(Media.InstallerConfig);
            var missing = new CatalogEvents().Container.GetExportedValue<IInstallerConfig>();
            missing.Initialize();
            Assert.Null(missing.InstallerConfigXml);
            Assert.Null(missing.ProductName);
            Assert.Null(missing.ModelNameList);
            Assert.Null(missing.WoobeUrl);
        }

        [Fact]
        public void InitializeWithTheLocalPackageReportsTheMediaProduct()
        {
            var events = new CatalogEvents();
            // Passing true here yields the local catalog, with the product taken from the media
            // config.
            events.Manager.Initialize(true);
            Assert.Equal("InitializeComplete", events.Next());
            Assert.Equal(CatalogType.local, events.Type);
            Assert.Equal("Sample Printer", events.Product.Name);
            Assert.Equal("SP100-INSTANCE", events.Product.InstanceId);
            Assert.Equal("1.0.0.0", events.Product.Version);
            Assert.Equal(new DateTime(2026, 1, 15), events.Product.Date);
            // The local catalog has nothing to download, so no package size is reported.
            Assert.Null(events.Product.PackageSize);
            Assert.Equal("http://welcome.example/setup", events.Product.WoobeLaunchUrl);
        }

        [Fact]
        public void InitializeWithoutInternetFallsBackToTheLocalCatalog()
        {
            var events = new CatalogEvents();
            // ClosedAddress gives an address nothing answers, so the internet check fails.
            // Initialization still reports the media product, with the media installer as the
            // package to run.
            events.Manager.InternetCheckAddress = CatalogEvents.ClosedAddress();
            events.Manager.Initialize(false);
            Assert.Equal("InitializeNoInternetFailure", events.Next());
            Assert.Equal("Sample Printer", events.Product.Name);
            Assert.Equal(Media.Installer, events.Manager.Catalog.InstallPackagePath);
        }

        [Fact]
        public void DownloadWithTheLocalCatalogCompletesWithoutDownloading()
        {
            var events = new CatalogEvents();
            events.Manager.Initialize(true);
            Assert.Equal("InitializeComplete", events.Next());
            events.Manager.DownloadPackage();
            Assert.Equal("DownloadPackageComplete", events.Next());
            // No progress value is recorded because the local package is already on disk.
            Assert.Empty(events.Progress);
        }

        [Fact]
        public void StartInstallRunsTheMediaInstallerWithItsArguments()
        {
            var events = new CatalogEvents();
            events.Manager.Initialize(true);
            Assert.Equal("InitializeComplete", events.Next());
            events.Manager.StartInstall(true, "-! -launchinstaller");
            Assert.Equal("StartInstallComplete", events.Next());
            Assert.Equal("InstallComplete", events.Next());
            // The installer leaves its command line in InstallerArgs; Trim ignores any surrounding
            // whitespace in what it wrote.
            Assert.Equal("-! -launchinstaller", File.ReadAllText(Media.InstallerArgs).Trim());

            // Deleting the installer makes the next StartInstall, on the same manager that just
            // succeeded, fail with the message checked below.
            File.Delete(Media.Installer);
            events.Manager.StartInstall(true, "-!");
            Assert.Equal("StartInstallFailed", events.Next());
            Assert.Equal("InstallPackagePath file does not exist!", events.Failure);
        }
    }
}
