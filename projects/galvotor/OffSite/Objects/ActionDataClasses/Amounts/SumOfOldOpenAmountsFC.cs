/*
 * Builds a sum of old open foreign-currency amounts in Data.SummaryData from the ActionDataHolder
 * base, starting from decimal.Zero.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDisplayName("Sum of old open amounts (FC)")]
[LanguageDescription("The sum of the old open amounts in foreign currency")]
public class SumOfOldOpenAmountsFC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfOldOpenAmountsFC()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Zero amounts leave the total unchanged, and decimal overflow throws OverflowException.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
