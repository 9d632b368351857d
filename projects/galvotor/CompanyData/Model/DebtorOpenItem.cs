/*
 * Describes a debtor open item as an import record. It extends DebtorItem with its own key code,
 * two post-import debtor code strings and a list of linked general ledger transaction lines. The
 * Entity attribute registers it as ImportDebtorOpenItem in the Debtors group with persistence
 * switched off, and the language attributes supply display names and descriptions. Every property
 * is a plain field-backed accessor with no checks, so nulls and any string value are kept exactly
 * as given.
 */
namespace galvotor.CompanyData.Model
{
    using galvotor.Library.Language.Objects.Attributes;
    using galvotor.Library.Orm.TypeInfo;
    using System.Collections.Generic;

    [Entity("ImportDebtorOpenItem", DisplayGroup = "Debtors", IsPersistent=false)]
    [LanguageDisplayName("Debtor open items")]
    [LanguageDescription("Open item of a debtor")]
    public class DebtorOpenItem : DebtorItem
    {
        private string fieldCode;
        private string fieldPostImportMultipleDebtorCode;
        private string fieldPostImportMultipleDebtorCodeOriginal;
        /// <summary>
        /// The constructor does not assign this field, so it stays null until a caller sets
        /// GLTransactionLines; readers must handle null as well as an empty list.
        /// </summary>
        private IList<GLTransactionLine> fieldGLTransactionLines;

        public DebtorOpenItem()
        {
        }

        /// <summary>
        /// Overrides the base Code and carries PrimaryKey(0); the setter accepts null or a repeated
        /// value, since this class never checks uniqueness.
        /// </summary>
        [PrimaryKey(0)]
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique identification of the debtor open item.")]
        [SystemField]
        public override string Code
        {
            get
            {
                return fieldCode;
            }

            set
            {
                fieldCode = value;
            }
        }


        [LanguageDisplayName("PostImportMultipleDebtorCode")]
        [LanguageDescription("This is debtor code that should be used for multiple debtors and can be used in post import actions.")]
        [SystemField]
        public virtual string PostImportMultipleDebtorCode
        {
            get
            {
                return fieldPostImportMultipleDebtorCode;
            }

            set
            {
                fieldPostImportMultipleDebtorCode = value;
            }
        }


        /// <summary>
        /// Kept apart from PostImportMultipleDebtorCode, and the two setters are not linked, so
        /// changing one never updates the other.
        /// </summary>
        [LanguageDisplayName("PostImportMultipleDebtorCodeOriginal")]
        [LanguageDescription("This is debtor code original that should be used for multiple debtors and can be used in post import actions.")]
        [SystemField]
        public virtual string PostImportMultipleDebtorCodeOriginal
        {
            get
            {
                return fieldPostImportMultipleDebtorCodeOriginal;
            }

            set
            {
                fieldPostImportMultipleDebtorCodeOriginal = value;
            }
        }


        /// <summary>
        /// The attribute argument names this class, which pairs each listed line with its parent
        /// open item. The setter stores the caller's list reference as is, so later changes to that
        /// list show through here.
        /// </summary>
        [CollectionForeignKey("DebtorOpenItem")]
        public IList<GLTransactionLine> GLTransactionLines
        {
            get
            {
                return fieldGLTransactionLines;
            }

            set
            {
                fieldGLTransactionLines = value;
            }
        }
    }
}
