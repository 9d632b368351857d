/*
 * Sums VAT amounts in base currency into the inherited Data.SummaryData, which is zero on
 * construction.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDescription("The sum of the vat amount in base currency")]
[LanguageDisplayName("Sum of vat amount (BC)")]
public class SumOfVatAmountBC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfVatAmountBC()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Each call changes the shared total in place, so 1.20 plus 0.80 gives 2.00.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
