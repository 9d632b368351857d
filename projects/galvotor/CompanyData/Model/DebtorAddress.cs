/*
 * Adds a debtor link to the shared Address type: each address row carries its own code key and the
 * code of the debtor it belongs to. Debtor refers to these rows from five address role slots,
 * while this side points back through DebtorCode.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("Address of a debtor")]
	[LanguageDisplayName("Debtor addresses")]
	[Entity("ImportDebtorAddress", IsPersistent = false,
		DisplayGroup = "Debtors" // This is an argument for a display attribute
		)]
	public class DebtorAddress : Address
	{
		public DebtorAddress()
		{
		}

		string _Code;

		[LanguageDescription("The code of the address of the related debtor")]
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

		/// <summary>
		/// DebtorCode and the Debtor reference are filled separately, and neither setter updates
		/// the other.
		/// </summary>
		string _DebtorCode;

		[ForeignKey(TableName = "Debtor")]
		[LanguageDescription("This is a unique identification of the debtor.")]
		[LanguageDisplayName("DebtorCode")]
		[SystemField]
		public virtual string DebtorCode
		{
			get
			{
				return this._DebtorCode;
			}
			set
			{
				this._DebtorCode = value;
			}
		}
		Debtor _Debtor;
		public Debtor Debtor
		{
			get
			{
				return this._Debtor;
			}
			set
			{
				this._Debtor = value;
			}
		}


	}
}
