/*
 * Creditor master data file holder deriving from ActionDataHolder<ActionDataFileClass> with no
 * members of its own; its language attributes give its display name and description.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.Files {
    [LanguageDisplayNameAttribute("Creditor master data")]
    [LanguageDescriptionAttribute("The file containing the creditor information")]
    public class CreditorFile : ActionDataHolder<ActionDataFileClass> {

        public CreditorFile() {
        }
    }
}
