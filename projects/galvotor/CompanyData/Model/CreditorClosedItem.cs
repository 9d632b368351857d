/*
 * Registers a creditor item type under its own entity name, ImportCreditorClosedItem, in the
 * Creditors display group with IsPersistent set to false, on top of the CreditorItem base. Its
 * only addition is a Code override backed by a private field and marked as primary key; all other
 * item data comes from the base class.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Defines a creditor item occuring in financial transactions.
    /// </summary>
    [Entity("ImportCreditorClosedItem", IsPersistent = false, DisplayGroup = "Creditors")]
    [LanguageDescription("Closed item of a creditor")]
    [LanguageDisplayName("Creditor closed items")]
    public class CreditorClosedItem : CreditorItem
    {
        #region attributes
        /// <summary>
        /// Because Code is overridden, reads and writes of Code on this item, even through a
        /// CreditorItem reference, use this field.
        /// </summary>
        private string _code;
        #endregion

        #region constructor

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public CreditorClosedItem() : base() { }

        #endregion

        #region properties
        [PrimaryKey(0)]
        [SystemField]
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique identification of the creditor closed item.")]
        public override string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
        #endregion
    }
}
