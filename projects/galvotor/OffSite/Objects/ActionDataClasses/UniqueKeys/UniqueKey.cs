/*
 * Declares an action-data slot whose data is a plain string, labelled Unique Key for display.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.UniqueKeys {
    [LanguageDisplayName("Unique Key")]
    [LanguageDescription("A unique key")]
    public class UniqueKey : ActionDataHolder<string> { }
}
