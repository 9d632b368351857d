/*
 * Holds one corporate rating row for a creditor as an attribute-described entity keyed by the
 * creditor's code. Unlike the other entities here, it is marked IsPersistent = true and derives
 * from no base class. Every property reads and writes its own backing field with no checks, so
 * nothing ties Code to the Creditor reference.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;
using System;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("Creditor corporate rating")]
	[LanguageDisplayName("Creditor corporate rating")]
	[Entity("ImportCreditorCorporateRating", IsPersistent = true,
		DisplayGroup = "Creditors" // This is an argument for a display attribute
		)]
	public class CreditorCorporateRating
	{
		public CreditorCorporateRating()
		{
		}
		string _Code;
		/// <summary>
		/// Code serves as the primary key and as the foreign key to the Creditor table at once, so
		/// a rating shares its key value with the creditor it rates.
		/// </summary>
		[SystemField]
		[PrimaryKey(1)]
		[ForeignKey(TableName = "Creditor", ForeignKeyNumber = 1)]
		public string Code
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

		string _MatchId;
		[SystemField]
		public string MatchId
		{
			get
			{
				return this._MatchId;
			}
			set
			{
				this._MatchId = value;
			}
		}

		bool _IsIgnored;
		[SystemField]
		public bool IsIgnored
		{
			get
			{
				return this._IsIgnored;
			}
			set
			{
				this._IsIgnored = value;
			}
		}

		bool _IsImportant;
		[SystemField]
		public bool IsImportant
		{
			get
			{
				return this._IsImportant;
			}
			set
			{
				this._IsImportant = value;
			}
		}

		Creditor _Creditor;
		public virtual Creditor Creditor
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

		/// <summary>
		/// Nullable, so a row with no timestamp reads back as null rather than DateTime.MinValue.
		/// </summary>
		DateTime? _ServerTimeStamp;
		[SystemField]
		public DateTime? ServerTimeStamp
		{
			get
			{
				return this._ServerTimeStamp;
			}
			set
			{
				this._ServerTimeStamp = value;
			}
		}

		string _Hash;
		[SystemField]
		public string Hash
		{
			get
			{
				return this._Hash;
			}
			set
			{
				this._Hash = value;
			}
		}
	}
}
