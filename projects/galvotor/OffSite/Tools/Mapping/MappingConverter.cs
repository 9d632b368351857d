/*
 * Maps each stored mapping trigger to the mapping model's trigger of the same name, so a trigger
 * added to the stored enum needs its own case here.
 */
using System;
using galvotor.Library.Mapping;
using galvotor.OffSite.Objects.OffSite.Mapping;

namespace galvotor.OffSite.Tools.Mapping
{
    /// <summary>
    /// Turns the enum values of the stored mapping records into those of the mapping model.
    /// </summary>
    public static class MappingConverter
    {
        public static MappingTriggerEnum Convert(OffSiteMappingTriggerEnum trigger)
        {
            switch (trigger)
            {
                case OffSiteMappingTriggerEnum.PreMapping:
                    return MappingTriggerEnum.PreMapping;

                case OffSiteMappingTriggerEnum.Mapping:
                    return MappingTriggerEnum.Mapping;

                case OffSiteMappingTriggerEnum.PostMapping:
                    return MappingTriggerEnum.PostMapping;

                // Any value without a case, such as an undefined integer cast to the enum, throws
                // and carries that value in the exception.
                default:
                    throw new ArgumentOutOfRangeException(nameof(trigger), trigger, null);
            }
        }
    }
}
