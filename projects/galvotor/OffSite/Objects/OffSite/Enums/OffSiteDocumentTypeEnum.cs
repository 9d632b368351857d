/*
 * Lists document types with their display names; no values are given, so the declared order sets
 * them, from All as 0 to File as 5.
 */
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.OffSite.Enums
{
    /// <summary>
    /// Document types; All is used for matching any type.
    /// </summary>
    public enum OffSiteDocumentTypeEnum
    {
        /// <summary>
        /// All is 0, the enum's default, so an unset value reads as All.
        /// </summary>
        [LanguageDisplayName( "All" )]
        All,
        [LanguageDisplayName( "Unkown" )]
        Unkown,
        [LanguageDisplayName( "Invoice" )]
        Invoice,
        [LanguageDisplayName( "Invoice general conditions" )]
        InvoiceGeneralConditions,
        [LanguageDisplayName( "Invoice additional documents" )]
        InvoiceAdditional,
        /// <summary>
        /// Inserting a member above this one shifts the numeric value of this and every later
        /// member.
        /// </summary>
        [LanguageDisplayName( "File" )]
        File,
    }
}
