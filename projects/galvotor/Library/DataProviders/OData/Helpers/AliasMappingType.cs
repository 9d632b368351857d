/*
 * Names the two directions in which an alias mapping can be applied.
 */
namespace galvotor.Library.DataProviders.OData.Helpers
{
    public enum AliasMappingType
    {
        AliasToNormal,
        NormalToAlias
    }
}
