/*
 * Specialises BankAccount for debtors by changing only Code, which gets debtor-specific metadata.
 * Debtor reaches one of these through BankAccount1Code and BankAccount1.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;
using System.Linq;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("Bank account from a debtor")]
	[LanguageDisplayName("Debtor bank accounts")]
	[Entity("ImportDebtorBankAccount", IsPersistent = false,
		DisplayGroup = "Debtors" // This is an argument for a display attribute
		)]
	public class DebtorBankAccount : BankAccount
	{
		public DebtorBankAccount()
		{
		}

		/// <summary>
		/// Values assigned to Code are kept in this class's own field.
		/// </summary>
		string _Code;
		[LanguageDescription("The code of the bank account from the related debtor")]
		[LanguageDisplayName("Code")]
		[PrimaryKey(1)]
		[SystemField]
		public override string Code
		{
			get
			{
				return this._Code;
			}
			set
			{
				this._Code = value;
			}
		}
	}
}
