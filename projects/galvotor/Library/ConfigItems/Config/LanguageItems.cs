/*
 * Holds the user-facing texts of the config item layer as string properties of a LanguageItemsBase
 * subclass. They cover display names and help texts for several items, plus validation messages.
 * Each property carries its English text in a LanguageItem attribute. Texts containing {0} or {1}
 * are composite format strings, so whoever formats them must pass matching arguments.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.ConfigItems.Config
{
    public class LanguageItems : LanguageItemsBase
    {
        /// <summary>
        /// This display name and help text pair for a connection string item follows the
        /// DisplayName and HelpText naming that the later pairs also use.
        /// </summary>
        [LanguageItem("Connection string")]
        public string ConnectionStringConfigItemDisplayName { get; set; }

        [LanguageItem("Connection string help text")]
        public string ConnectionStringConfigItemHelpText { get; set; }

        /// <summary>
        /// The file and folder messages come in two kinds: one for a path that does not exist and
        /// one for a required value left empty.
        /// </summary>
        [LanguageItem("File does not exist")]
        public string FileConfigItemValidateFileExistsValidationMessage { get; set; }

        [LanguageItem("This field is required")]
        public string FileConfigItemValidateIsRequiredValidationMessage { get; set; }

        [LanguageItem("Folder doesn't exist")]
        public string FolderConfigItemValidateFolderExistsValidationMessage { get; set; }

        [LanguageItem("This field is required ")]
        public string FolderConfigItemValidateIsRequiredValidationMessage { get; set; }

        /// <summary>
        /// The display name and help text hold the same words, but each is its own property and can
        /// be changed on its own.
        /// </summary>
        [LanguageItem("Custom fields")]
        public string CustomFieldsConfigItemDisplayName { get; set; }

        [LanguageItem("Custom fields")]
        public string CustomFieldsConfigItemHelpText { get; set; }

        [LanguageItem("Export folder")]
        public string FolderConfigItemDisplayName { get; set; }

        [LanguageItem("This folder is used by the export to store the export files.")]
        public string FolderConfigItemHelpText { get; set; }

        [LanguageItem("Temp folder")]
        public string TempFolderConfigItemDisplayName { get; set; }

        [LanguageItem("This folder is used to store the temp files.")]
        public string TempFolderConfigItemHelpText { get; set; }

        [LanguageItem("Image")]
        public string ImageConfigItemDisplayName { get; set; }

        [LanguageItem("You can select an image here.")]
        public string ImageConfigItemHelpText { get; set; }

        [LanguageItem("Group name.")]
        public string GroupConfigItemDisplayName { get; set; }

        [LanguageItem("This is the group under which config items will be grouped.")]
        public string GroupConfigItemHelpText { get; set; }

        #region OrmTypeInfo data connection config validation

        /// <summary>
        /// This has the same text as DataConnectionConfigItemValidationConnectionStringEmpty below,
        /// but it is a separate key, so either can be changed without touching the other.
        /// </summary>
        [LanguageItem("The connection string can not be empty")]
        public string ConnectionConfigItemValidationMessageEmpty { get; set; }

        [LanguageItem("No data provider type selected")]
        public string DataConnectionConfigItemValidationProviderTypeDescriptorEmpty { get; set; }

        [LanguageItem("The connection string can not be empty")]
        public string DataConnectionConfigItemValidationConnectionStringEmpty { get; set; }

        [LanguageItem("The connection is not valid")]
        public string DataConnectionConfigItemValidationConnectionTheConnectionIsNotValid { get; set; }

        [LanguageItem("Select a database and save again to initialize the configuration")]
        public string DataConnectionConfigItemValidationConnectionSelectADatabaseToInitialize { get; set; }

        /// <summary>
        /// This text takes two arguments: the connection type first and the provider type second.
        /// For example, X and Y give "No provider registered for connection type 'X' and provider
        /// type 'Y'".
        /// </summary>
        [LanguageItem("No provider registered for connection type '{0}' and provider type '{1}'")]
        public string DataConnectionConfigItemValidationUnknownProvider { get; set; }

        /// <summary>
        /// This text takes one argument, the connection id, which appears between quotes.
        /// </summary>
        [LanguageItem("Connection with id '{0}' doesn't exist")]
        public string DataConnectionConfigItemValidationInvalidConnectionId { get; set; }

        #endregion

        /// <summary>
        /// These messages apply to any config item and are not tied to one item type, unlike the
        /// file and folder messages above.
        /// </summary>
        [LanguageItem("This field is required")]
        public string ConfigItemValidateIsRequiredValidationMessage { get; set; }

        [LanguageItem("This field must be left empty")]
        public string ConfigItemValidateMustBeEmptyValidationMessage { get; set; }

        [LanguageItem("This field has an invalid option")]
        public string ConfigItemValidateHasInvalidOptionMessage { get; set; }

        [LanguageItem("This field has an invalid value")]
        public string ConfigItemValidateHasInvalidValueValidationMessage { get; set; }

        /// <summary>
        /// {0} is the maximum length, so a limit of 50 yields "...The maximum size is 50
        /// characters."
        /// </summary>
        [LanguageItem("This field has a value that exceeds the maximum size. The maximum size is {0} characters.")]
        public string ConfigItemValidateValueExceedsMaximumSizeMessage { get; set; }

        [LanguageItem("Field value can not be smaller than zero.")]
        public string ConfigItemValidateFieldValueCannotBeSmallerThanZeroMessage { get; set; }

        [LanguageItem("Contract Db")]
        public string ContractDatabaseProviderName { get; set; }
    }
}
