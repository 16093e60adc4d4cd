/*
 * Names the two catalog sources, with local as 0 and hpuWeb as 1.
 */
namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    public enum CatalogType
    {
        local = 0,
        hpuWeb = 1,
    }
}
