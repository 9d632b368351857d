/*
 * Accumulates limit amounts into the decimal Data.SummaryData supplied by ActionDataHolder,
 * beginning at zero.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDisplayName("Sum of limit amounts")]
[LanguageDescription("The sum of the limit amounts")]
public class SumOfLimitAmounts : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfLimitAmounts()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Adding 100.50 and then 20 yields 120.50, because decimal keeps both fractional digits
    /// exactly.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
