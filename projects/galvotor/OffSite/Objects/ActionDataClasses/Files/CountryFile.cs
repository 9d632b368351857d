/*
 * Country file holder with no members of its own, deriving from
 * ActionDataHolder<ActionDataFileClass> and labelled through its language display name and
 * description.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.Files {
    [LanguageDisplayNameAttribute("Countries")]
    [LanguageDescriptionAttribute("The file containing the country information")]
    public class CountryFile : ActionDataHolder<ActionDataFileClass> {

        public CountryFile() {
        }
    }
}
