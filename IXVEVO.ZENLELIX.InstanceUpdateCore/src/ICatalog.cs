/*
 * Exposes a catalog's product information, its download and install package paths, and whether the
 * installer is valid; implementations must be disposed.
 */
using System;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    public interface ICatalog : IDisposable
    {
        ProductSupportInfo ProductInformation
        {
            get;
        }

        string InstallPackagePath
        {
            get;
        }

        string DownloadPackagePath
        {
            get;
        }

        bool IsInstallPackageValid
        {
            get;
        }
    }
}
