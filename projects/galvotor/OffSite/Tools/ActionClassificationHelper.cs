/*
 * Maps each session action classification to a marker interface and tests actions against it by
 * runtime type. ActionHasClassification looks up the interface through
 * GetClassificationInterfaceType and checks assignability from the action's concrete type, so
 * interfaces reached through inheritance also count. GetActionClassifications runs that check for
 * every enum value, so one action can report several classifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;

namespace galvotor.OffSite.Tools
{
    public static class ActionClassificationHelper
    {
        public static bool ActionHasClassification(IBaseAction a, OffSiteSessionActionClassificationEnum actionClassification)
        {
            // The interface lookup runs before a.GetType(), so an unmapped classification throws
            // even for a null action; a null action with a mapped classification throws
            // NullReferenceException.
            return GetClassificationInterfaceType(actionClassification).IsAssignableFrom(a.GetType());
        }

        public static Type GetClassificationInterfaceType(OffSiteSessionActionClassificationEnum actionClassification)
        {
            switch (actionClassification)
            {
                case OffSiteSessionActionClassificationEnum.Import:
                    return typeof(IImportAction);

                case OffSiteSessionActionClassificationEnum.Validate:
                    return typeof(IValidateAction);

                case OffSiteSessionActionClassificationEnum.Export:
                    return typeof(IExportAction);

                case OffSiteSessionActionClassificationEnum.PostImport:
                    return typeof(IPostImportAction);

                case OffSiteSessionActionClassificationEnum.Enrichment:
                    return typeof(IEnrichmentAction);

                case OffSiteSessionActionClassificationEnum.FixedPostImport:
                    return typeof(IFixedPostImportAction);

                // An enum value with no case here, or an integer cast outside the enum, throws;
                // GetActionClassifications then fails partway through enumeration.
                default:
                    throw new Exception($"OffSiteSessionActionClassificationEnum {actionClassification} was not implemented");
            }
        }

        public static IEnumerable<OffSiteSessionActionClassificationEnum> GetActionClassifications(IBaseAction action)
        {
            // One action can yield several classifications, one per interface it implements; the
            // sequence is lazy, so nothing is checked until it is enumerated. Aliases repeat a
            // value in GetValues, so each value is taken once.
            foreach (OffSiteSessionActionClassificationEnum action2 in Enum.GetValues(typeof(OffSiteSessionActionClassificationEnum)).Cast<OffSiteSessionActionClassificationEnum>().Distinct())
            {
                if (ActionHasClassification(action, action2))
                    yield return action2;
            }
        }
    }
}
