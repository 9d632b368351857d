/*
 * Creditor closed item file as a memberless ActionDataHolder<ActionDataFileClass> subtype, told
 * apart from its siblings only by its type and language attributes.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.Files {
    [LanguageDescriptionAttribute("The file containing the creditor closed item information")]
    [LanguageDisplayName("Creditor closed items")]
    public class CreditorClosedItemFile : ActionDataHolder<ActionDataFileClass> {

        public CreditorClosedItemFile() {
        }
    }
}
