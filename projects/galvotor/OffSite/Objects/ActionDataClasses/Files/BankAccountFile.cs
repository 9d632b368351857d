/*
 * Bank account file holder deriving from ActionDataHolder<ActionDataFileClass> with no members of
 * its own; it is identified by its type and its language attributes.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.Files {
    [LanguageDisplayNameAttribute("Bank accounts")]
    [LanguageDescriptionAttribute("The file containing the bank account information")]
    public class BankAccountFile : ActionDataHolder<ActionDataFileClass> {

        public BankAccountFile() {
        }
    }
}
