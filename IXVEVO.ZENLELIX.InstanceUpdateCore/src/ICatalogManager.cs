/*
 * Drives an update through Initialize (optionally from a local package), DownloadPackage and
 * StartInstall. StartInstall can wait for the install to finish and passes installer arguments.
 * Initialize and DownloadPackage have cancel methods, and every step reports through its own
 * completion, failure or cancel events; Catalog exposes the resulting catalog.
 */
using System;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    public interface ICatalogManager
    {
        void Initialize(bool useLocalPackage);

        void CancelInitialize();

        void DownloadPackage();

        void CancelDownloadPackage();

        void StartInstall(bool waitForInstallToComplete, string args);

        ICatalog Catalog
        {
            get;
        }

        /// <summary>
        /// The completion event also reports which CatalogType supplied the product information.
        /// </summary>
        event EventHandler<EventArgs<ProductSupportInfo, CatalogType>> InitializeCompleteEvent;

        event EventHandler<EventArgs<ProductSupportInfo>> InitializeWebCatalogFailureEvent;

        event EventHandler<EventArgs<ProductSupportInfo>> InitializeNoInternetFailureEvent;

        event EventHandler<EventArgs<ProductSupportInfo>> InitializeFailureEvent;

        event EventHandler InitializeCancelCompleteEvent;

        event EventHandler<EventArgs<DownloadProgress>> DownloadPackageStatusEvent;

        event EventHandler DownloadPackageCompleteEvent;

        event EventHandler<EventArgs<string>> DownloadPackageFailureEvent;

        event EventHandler DownloadPackageCancelCompleteEvent;

        event EventHandler StartInstallCompleteEvent;

        event EventHandler InstallCompleteEvent;

        event EventHandler<EventArgs<string>> StartInstallFailedEvent;
    }
}
