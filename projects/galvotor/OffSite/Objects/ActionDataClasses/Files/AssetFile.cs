/*
 * Holds the asset file as an ActionDataHolder<ActionDataFileClass> with no members of its own; its
 * language attributes supply the display name and description shown.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.Files {
    [LanguageDescriptionAttribute("The file containing the asset information")]
    [LanguageDisplayName("Net financeable value debtor open items")]
    public class AssetFile : ActionDataHolder<ActionDataFileClass> {

        public AssetFile() {
        }
    }
}
