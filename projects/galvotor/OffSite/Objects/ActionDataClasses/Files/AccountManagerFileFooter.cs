/*
 * Marks the account manager footer file as a memberless ActionDataHolder<ActionDataFileClass>
 * subtype, distinguished only by its type and its language display name and description.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.Files {
    [LanguageDescriptionAttribute("The file containing the account manager footer information")]
    [LanguageDisplayNameAttribute("Account manager file footer")]
    public class AccountManagerFileFooter : ActionDataHolder<ActionDataFileClass> {

        public AccountManagerFileFooter() {
        }
    }
}
