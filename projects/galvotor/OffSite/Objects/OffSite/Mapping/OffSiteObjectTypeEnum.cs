/*
 * Six object kinds valued 0 to 5; an unset field defaults to Query.
 */
namespace galvotor.OffSite.Objects.OffSite.Mapping
{
    using galvotor.Library.Language.Objects.Attributes;

    public enum OffSiteObjectTypeEnum
    {
        Query,
        Object,
        FixedValue,
        Processor,
        UseValue,
        Template
    }
}
