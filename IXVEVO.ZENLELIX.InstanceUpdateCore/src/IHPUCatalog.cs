/*
 * Lists catalog packages for given content type ids, and the files belonging to one package.
 */
using System;
using System.Collections.Generic;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    public interface IHPUCatalog : IDisposable
    {
        List<HPUCCatalogService.Package> GetHPUPackages(string contentTypeIds);

        List<CatalogFileInfo> GetPackageFiles(HPUCCatalogService.Package hpuPackage);
    }
}
