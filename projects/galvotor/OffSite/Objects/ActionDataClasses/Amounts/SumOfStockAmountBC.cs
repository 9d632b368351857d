/*
 * Totals stock amounts in base currency inside the inherited Data.SummaryData, starting at
 * decimal.Zero.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDisplayName("Sum of stock amounts (BC)")]
[LanguageDescription("The sum of the stock amounts in base currency")]
public class SumOfStockAmountBC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfStockAmountBC()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Going past decimal's range throws OverflowException rather than capping the value.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
