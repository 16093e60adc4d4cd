/*
 * Interface over the package catalog operations; Initialize receives the service URL, and the two
 * lookups mirror the proxy's methods.
 */
using System;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    public interface IHPUCCatalogService : IDisposable
    {
        void Initialize(string url);

        HPUCCatalogService.SystemIdType GetOSLanguageCountryId(string OS, string Language, string Country);

        HPUCCatalogService.CCatalog GetCatalogByOid(int OS, int Language, int Country, string ProductMasterOids, string ContentTypes);
    }
}
