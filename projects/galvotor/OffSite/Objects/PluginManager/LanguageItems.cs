/*
 * Holds two localizable error message strings, each property carrying a LanguageItem attribute
 * with its English text. LocalizedString<LanguageItems> picks one of them by lambda, as
 * MissingImportFieldException does.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;
using MethodInfo = System.Reflection.MethodInfo;

namespace galvotor.OffSite.Objects.PluginManager
{
    public class LanguageItems : LanguageItemsBase
    {
        #region Fields

        /// <summary>
        /// Both backing fields start null and are written only through their property setters.
        /// </summary>
        private string invalidMappedFieldsExceptionInvalidMappedFields;
        private string missingImportFieldExceptionMessageForMissingFields;

        #endregion

        #region Properties

        [LanguageItem("Invalid mapped fields")]
        public string InvalidMappedFieldsExceptionInvalidMappedFields
        {
            get => invalidMappedFieldsExceptionInvalidMappedFields;
            set => invalidMappedFieldsExceptionInvalidMappedFields = value;
        }

        /// <summary>
        /// Heading used by MissingImportFieldException.MessageForMissingFields; its closing colon
        /// leads into the field names listed below it.
        /// </summary>
        [LanguageItem( "Fields configured for export are missing from the import configuration:")]
        public string MissingImportFieldExceptionMessageForMissingFields
        {
            get => missingImportFieldExceptionMessageForMissingFields;
            set => missingImportFieldExceptionMessageForMissingFields = value;
        }

        #endregion
    }
}
