/*
 * Creditor master data footer as a memberless ActionDataHolder<ActionDataFileClass> subtype, told
 * apart from its siblings only by its type and language attributes.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.Files {
    [LanguageDescriptionAttribute("The file containing the creditor footer information")]
    [LanguageDisplayName("Creditor master data footer")]
    public class CreditorFileFooter : ActionDataHolder<ActionDataFileClass> {

        public CreditorFileFooter() {
        }
    }
}
