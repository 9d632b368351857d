/*
 * Holds the user-facing text templates for service-layer helper errors and task descriptions. Each
 * string property carries its default text in a LanguageItem attribute, and callers fill the {0}
 * and {1} placeholders.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.ServiceLayer.Helpers
{
    public class LanguageItems : LanguageItemsBase
    {
        [LanguageItem("No type with name {0}")]
        public string HelperApplyCustomFieldErrorNoTypeWithName { get; set; }

        [LanguageItem("There are {0} unmapped codes for {1}")]
        public string CodeMappingTaskDescription { get; set; }

        [LanguageItem("Setting '{0}' is invalid: {1}")]
        public string ConfigItemTaskDescription { get; set; }

        [LanguageItem("Profile '{0}' is invalid: {1}")]
        public string ProfileTaskDescription { get; set; }

        /// <summary>
        /// Unlike the others, this setter is internal, so only code in the same assembly can
        /// replace the text.
        /// </summary>
        [LanguageItem("Create a profile")]
        public string ProfileTaskDescriptionNoProfiles { get; internal set; }

        [LanguageItem("Create a workflow")]
        public string NoWorkflowTaskDescription { get; set; }
    }
}
