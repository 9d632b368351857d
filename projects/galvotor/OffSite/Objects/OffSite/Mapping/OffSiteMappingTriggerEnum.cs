/*
 * Three mapping stages valued 0 to 2; PreMapping is the default.
 */
namespace galvotor.OffSite.Objects.OffSite.Mapping
{
    using galvotor.Library.Language.Objects.Attributes;

    public enum OffSiteMappingTriggerEnum
    {
        PreMapping,
        Mapping,
        PostMapping
    }
}
