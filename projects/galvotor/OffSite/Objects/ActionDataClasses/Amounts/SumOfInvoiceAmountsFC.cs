/*
 * Totals invoice amounts in foreign currency in the inherited Data.SummaryData, which is reset to
 * zero on construction.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDisplayName("Sum of invoice amounts (FC)")]
[LanguageDescription("The sum of the invoice amounts in foreign currency")]
public class SumOfInvoiceAmountsFC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfInvoiceAmountsFC()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Calls with 10.25 and then -3 leave the total at 7.25.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
