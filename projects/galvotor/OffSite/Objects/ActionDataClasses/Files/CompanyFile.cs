/*
 * Company information file holder with no members of its own, deriving from
 * ActionDataHolder<ActionDataFileClass> and labelled through its language attributes.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.Files {
    [LanguageDescriptionAttribute("The file containing the company information")]
    [LanguageDisplayName("Company information")]
    public class CompanyFile : ActionDataHolder<ActionDataFileClass> {

        public CompanyFile() {
        }
    }
}
