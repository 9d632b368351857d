/*
 * Describes a debtor account manager: a code key, a link to a Language entity through
 * LanguageCode, and name, phone and email details held as plain strings. Debtor points at a
 * manager through its AccountManagerCode, while the manager holds no reference back. Every setter
 * stores its value unchanged.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("AccountManager of a debtor")]
	[LanguageDisplayName("Debtor account managers")]
	[Entity("ImportDebtorAccountManager", IsPersistent = false,
		DisplayGroup = "Debtors" // This is an argument for a display attribute
		)]
	public class DebtorAccountManager : CompanyTableBase
	{
		public DebtorAccountManager()
		{
		}
		/// <summary>
		/// Overrides the Code declared on CompanyTableBase with this entity's own field and key
		/// metadata.
		/// </summary>
		string _Code;
		[LanguageDescription("The code of the debtor account manager")]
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
		/// LanguageCode and Language are two separate fields. Setting the code leaves the Language
		/// reference as it was, so the pair agrees only when both are set.
		/// </summary>
		string _LanguageCode;

		[ForeignKey(TableName = "Language", ForeignKeyNumber = 1)]
		[LanguageDisplayName("Language Code")]
		[LanguageDescription("Language Code.")]
		[SystemField]
		public virtual string LanguageCode
		{
			get
			{
				return this._LanguageCode;
			}
			set
			{
				this._LanguageCode = value;
			}
		}

		Language _Language;

		public Language Language
		{
			get
			{
				return this._Language;
			}
			set
			{
				this._Language = value;
			}
		}

		string _Initials;

		[LanguageDescription("Initials")]
		[LanguageDisplayName("Initials")]

		[SystemField]
		public virtual string Initials
		{
			get
			{
				return this._Initials;
			}
			set
			{
				this._Initials = value;
			}
		}

		/// <summary>
		/// The name parts default to null and accept any text, including empty strings.
		/// </summary>
		string _FirstName;
		[LanguageDescription("FirstName")]
		[LanguageDisplayName("FirstName")]
		[SystemField]
		public virtual string FirstName
		{
			get
			{
				return this._FirstName;
			}
			set
			{
				this._FirstName = value;
			}
		}

		string _MiddleName;

		[SystemField]
		[LanguageDescription("MiddleName")]
		[LanguageDisplayName("MiddleName")]
		public virtual string MiddleName
		{
			get
			{
				return this._MiddleName;
			}
			set
			{
				this._MiddleName = value;
			}
		}

		string _LastName;
		[LanguageDescription("LastName")]
		[LanguageDisplayName("LastName")]
		[SystemField]
		public virtual string LastName
		{
			get
			{
				return this._LastName;
			}
			set
			{
				this._LastName = value;
			}
		}

		/// <summary>
		/// FullNameDisplay is its own stored value and is not built from Initials, FirstName,
		/// MiddleName and LastName, so changing the name parts leaves it unchanged.
		/// </summary>
		string _FullNameDisplay;

		[SystemField]
		[LanguageDescription("Full name formatted for display e.g. Jansen, P.K.")]
		[LanguageDisplayName("FullNameDisplay")]
		public virtual string FullNameDisplay
		{
			get
			{
				return this._FullNameDisplay;
			}
			set
			{
				this._FullNameDisplay = value;
			}
		}

		/// <summary>
		/// The contact fields accept any text; Telephone1, Email1 and Mobile get no format check.
		/// </summary>
		string _Telephone1;

		[SystemField]
		[LanguageDescription("Telephone1")]
		[LanguageDisplayName("Telephone1")]
		public virtual string Telephone1
		{
			get
			{
				return this._Telephone1;
			}
			set
			{
				this._Telephone1 = value;
			}
		}

		string _Email1;
		[SystemField]
		[LanguageDescription("Email1")]
		[LanguageDisplayName("Email1")]
		public virtual string Email1
		{
			get
			{
				return this._Email1;
			}
			set
			{
				this._Email1 = value;
			}
		}

		string _Mobile;
		[LanguageDescription("Mobile")]
		[LanguageDisplayName("Mobile")]
		[SystemField]
		public virtual string Mobile
		{
			get
			{
				return this._Mobile;
			}
			set
			{
				this._Mobile = value;
			}
		}




	}
}
