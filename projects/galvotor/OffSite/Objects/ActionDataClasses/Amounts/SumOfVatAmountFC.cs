/*
 * Accumulates VAT amounts in foreign currency into the ActionDataHolder's Data.SummaryData, which
 * the constructor sets to zero.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDescription("The sum of the vat amount in foreign currency")]
[LanguageDisplayName("Sum of vat amount (FC)")]
public class SumOfVatAmountFC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfVatAmountFC()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Amounts add without rounding, so 0.125 plus 0.125 gives 0.250.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
