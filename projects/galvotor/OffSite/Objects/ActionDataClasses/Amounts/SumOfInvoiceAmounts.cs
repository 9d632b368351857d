/*
 * Sums invoice amounts into the base class's Data.SummaryData, which starts at zero.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDisplayName("Sum of invoice amounts")]
[LanguageDescription("The sum of the invoice amounts")]
public class SumOfInvoiceAmounts : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfInvoiceAmounts()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Negative values lower the total, and decimal addition throws OverflowException instead of
    /// wrapping.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
