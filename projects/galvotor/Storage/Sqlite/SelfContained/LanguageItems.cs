/*
 * Declares the storage layer's user-facing texts, with each attribute holding the default English
 * wording. Texts containing {0} and {1} carry that many placeholders to be filled in.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Storage.Sqlite.SelfContained
{
    public class LanguageItems : LanguageItemsBase
    {
        /// <summary>
        /// Backs a property with no public setter; only code in this assembly can change it,
        /// through SetProfileTaskDescriptionNoProfiles.
        /// </summary>
        private string profileTaskDescriptionNoProfiles;

        [LanguageItem("No type with name {0}")]
        public string HelperApplyCustomFieldErrorNoTypeWithName { get; set; }

        [LanguageItem("There are {0} unmapped codes for {1}")]
        public string CodeMappingTaskDescription { get; set; }

        [LanguageItem("Setting '{0}' is invalid: {1}")]
        public string ConfigItemTaskDescription { get; set; }

        [LanguageItem("Profile '{0}' is invalid: {1}")]
        public string ProfileTaskDescription { get; set; }

        [LanguageItem("Create a profile")]
        public string ProfileTaskDescriptionNoProfiles
        {
            get
            {
                return profileTaskDescriptionNoProfiles;
            }
        }

        internal void SetProfileTaskDescriptionNoProfiles(string value)
        {
            profileTaskDescriptionNoProfiles = value;
        }

        [LanguageItem("Create a workflow")]
        public string NoWorkflowTaskDescription { get; set; }
    }
}
