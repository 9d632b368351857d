#region Using

using System;
using System.ComponentModel;
using System.Linq;

using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;
using galvotor.CompanyData.Model;
#endregion

namespace galvotor.CompanyData.Model
{
	/// <summary>
	/// Abstract base for allowance and charge rows. Each subclass must supply TaxCodeCode, because
	/// this class decides nothing about how that code is stored or keyed.
	/// </summary>
	public abstract class AllowanceCharge : CompanyTableBase
	{
#region Database meta data
#region Member variables
		private string _description;
		private string _typeCode;
		private int? _ordinal;
		/// <summary>
		/// Not nullable, so a record whose source never sets this flag reads as false, meaning an
		/// allowance (discount) rather than a charge.
		/// </summary>
		private bool _isCharge;
		private decimal? _baseAmount;
		private decimal? _percentage;
		private decimal? _amount;
		private TaxCode _taxCode;
		private decimal? _taxPercentage;
		private decimal? _taxBaseAmount;
		private decimal? _taxAmount;
#endregion
#endregion

#region Constructors
#endregion

#region Properties
		/// <summary>
		/// Unique identifier for allowance/charge
		/// </summary>
		[LanguageDescription("Unique identifier for allowance/charge")]
		[LanguageDisplayName("Description")]
		[SystemField()]
		virtual public string Description
		{
			get { return _description; }
			set { _description = value; }
		} // Description
		
		/// <summary>
		/// Code that refers to the type (/reason) of allowance/charge.
		/// </summary>
		[LanguageDescription("Code that refers to the type (/reason) of allowance/charge.")]
		[LanguageDisplayName("Type code")]
		[SystemField()]
		virtual public string TypeCode
		{
			get { return _typeCode; }
			set { _typeCode = value; }
		} // TypeCode
		
		/// <summary>
		/// The ordinal is used to determine the order of the allowance/charge
		/// </summary>
		[LanguageDescription("The ordinal is used to determine the order of the allowance/charge")]
		[LanguageDisplayName("Ordinal")]
		[SystemField()]
		virtual public int? Ordinal
		{
			// Null when the source gives no position. The class does no ordering itself.
			get { return _ordinal; }
			set { _ordinal = value; }
		} // Ordinal
		
		/// <summary>
		/// An indicator that this AllowanceCharge describes a charge (true) or a discount (false).
		/// </summary>
		[LanguageDescription("An indicator that this AllowanceCharge describes a charge (true) or a discount (false).")]
		[LanguageDisplayName("Is Charge")]
		[SystemField()]
		virtual public bool IsCharge
		{
			get { return _isCharge; }
			set { _isCharge = value; }
		} // IsCharge
		
		/// <summary>
		/// The monetary amount in invoice currency to which the Percentage is applied in calculating the amount of this allowance or charge.
		/// </summary>
		[LanguageDescription("The monetary amount in invoice currency to which the Percentage is applied in calculating the amount of this allowance or charge.")]
		[LanguageDisplayName("Base amount")]
		[SystemField()]
		virtual public decimal? BaseAmount
		{
			// No amount is computed here; BaseAmount, Percentage and Amount are stored
			// independently. For example, a base of 200 with a percentage of 5 describes an amount
			// of 10, but only if the source sets Amount to 10.
			get { return _baseAmount; }
			set { _baseAmount = value; }
		} // BaseAmount

		/// <summary>
		/// A percentage by which the base amount is multiplied to calculate the actual amount of this allowance or charge.
		/// </summary>
		[LanguageDescription("A percentage by which the base amount is multiplied to calculate the actual amount of this allowance or charge.")]
		[LanguageDisplayName("Percentage")]
		[SystemField()]
		virtual public decimal? Percentage
		{
			get { return _percentage; }
			set { _percentage = value; }
		} // Percentage
		
		/// <summary>
		/// The monetary amount in invoice currency of this allowance or charge to be applied.
		/// </summary>
		[LanguageDescription("The monetary amount in invoice currency of this allowance or charge to be applied.")]
		[LanguageDisplayName("Amount")]
		[SystemField()]
		virtual public decimal? Amount
		{
			get { return _amount; }
			set { _amount = value; }
		} // Amount

		/// <summary>
		/// TaxCode
		/// </summary>
		public TaxCode	TaxCode
		{
			// The TaxCode object carries no mapping attributes. It is not kept in step with
			// TaxCodeCode, so setting one leaves the other as it was.
			get { return _taxCode; }
			set { _taxCode = value; }
		} // TaxCode
		
		/// <summary>
		/// The tax rate for this category, expressed as a percentage.
		/// </summary>
		[LanguageDescription("The tax rate for this category, expressed as a percentage.")]
		[LanguageDisplayName("Tax percentage")]
		[SystemField()]
		virtual public decimal? TaxPercentage
		{
			get { return _taxPercentage; }
			set { _taxPercentage = value; }
		} // TaxPercentage
		
		/// <summary>
		/// The net amount to which the tax percent (rate) is applied to calculate the tax amount.
		/// </summary>
		[LanguageDescription("The net amount to which the tax percent (rate) is applied to calculate the tax amount.")]
		[LanguageDisplayName("Tax base amount")]
		[SystemField()]
		virtual public decimal? TaxBaseAmount
		{
			// Stored, not derived. For example, a tax base of 100 at a tax percentage of 21
			// corresponds to a tax amount of 21, which the source must supply itself.
			get { return _taxBaseAmount; }
			set { _taxBaseAmount = value; }
		} // TaxBaseAmount

		/// <summary>
		/// The total tax amount for this allowance or charge.
		/// </summary>
		[LanguageDescription("The total tax amount for this allowance or charge.")]
		[LanguageDisplayName("Tax amount")]
		[SystemField()]
		virtual public decimal? TaxAmount
		{
			get { return _taxAmount; }
			set { _taxAmount = value; }
		} // TaxAmount

		/// <summary>
		/// A tax code is a shorthand code to express how the tax has been applied e.g. standard rate applied for the item (vatcode = S), exempt from tax (vatcode= E)
		/// </summary>
		public abstract string TaxCodeCode
		{
			// Abstract so each subclass chooses its own backing storage and attributes for the tax
			// code key.
			get; set;
		} // TaxCodeCode
#endregion
	}
}
