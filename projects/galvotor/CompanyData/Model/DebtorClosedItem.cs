using System.Collections.Generic;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm;

namespace galvotor.CompanyData.Model
{    
    /// <summary>
    /// Closed item of a debtor
    /// </summary>
    [LanguageDescription("Closed item of a debtor")]
    [LanguageDisplayName("Debtor closed items")]
    [Entity("ImportDebtorClosedItem", IsPersistent = false, DisplayGroup = "Debtors")]
    public class DebtorClosedItem : DebtorItem
    {

        /// <summary>
        /// No setup happens here, so every field starts at its default: strings and lists are null,
        /// and the GL transaction lines collection stays null until it is assigned.
        /// </summary>
        public DebtorClosedItem()
        {
        }


        /// <summary>
        /// This field hides the base class's Code storage, so the override alone holds the value
        /// that PrimaryKey(0) marks as this entity's key.
        /// </summary>
        private string code;


        /// <summary>
        ///     This is a unique identification of the debtor closed item.
        /// </summary>
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique identification of the debtor closed item.")]        
        [SystemField]
        [PrimaryKey(0)]
        public override string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        /// <summary>
        /// CollectionForeignKey("DebtorClosedItem") ties each listed GL transaction line back to
        /// this item by that property name, so renaming either side breaks the link.
        /// </summary>
        private IList<GLTransactionLine> glTransactionLines;

        /// <summary>
        ///     This is a reference to the GL transaction lines.
        /// </summary>
        [CollectionForeignKey("DebtorClosedItem")]
        public IList<GLTransactionLine> GLTransactionLines
        {
            get
            {
                return this.glTransactionLines;
            }
            set
            {
                this.glTransactionLines = value;
            }
        }
    }
}
