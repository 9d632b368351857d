/*
 * Describes a creditor's open or closed item for the attribute-driven model by adding a creditor
 * link to AccountItemBase. The invoice and open-item subclasses reuse this link and override only
 * Code.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("Open and or closed item of a creditor")]
	[LanguageDisplayName("Creditor invoice items")]
	[Entity("ImportCreditorItem", IsPersistent = false,
		DisplayGroup = "Creditors" // This is an argument for a display attribute
		)]
	public class CreditorItem : AccountItemBase
	{
		public CreditorItem()
		{
		}
		string _Code;
		[LanguageDescription("This is a unique identification of the creditor item.")]
		[LanguageDisplayName("Code")]
		[SystemField]
		[PrimaryKey(1)]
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
		/// CreditorCode and the Creditor reference below are independent fields. Assigning one
		/// never updates the other, so they agree only if the caller sets both.
		/// </summary>
		string _CreditorCode;

		/// <summary>
		/// This is a foreign key to public Creditor Creditor
		/// </summary>
		[LanguageDescription("This is a unique identification of the creditor.")]
		[LanguageDisplayName("CreditorCode")]
		[SystemField]
		[ForeignKey(TableName = "Creditor")]
		public virtual string CreditorCode
		{
			get
			{
				return this._CreditorCode;
			}
			set
			{
				this._CreditorCode = value;
			}
		}

		Creditor _Creditor;
		public Creditor Creditor
		{
			get
			{
				return this._Creditor;
			}
			set
			{
				this._Creditor = value;
			}
		}
	}
}
