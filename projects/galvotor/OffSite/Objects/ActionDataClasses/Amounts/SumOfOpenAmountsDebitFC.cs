/*
 * Keeps the sum of open debit foreign-currency amounts in the inherited Data.SummaryData,
 * beginning at zero.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDisplayName("Sum of open amounts debit (FC)")]
[LanguageDescription("The sum of the open amounts debit in foreign currency")]
public class SumOfOpenAmountsDebitFC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfOpenAmountsDebitFC()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Negative, zero and repeated amounts all add straight into the total.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
