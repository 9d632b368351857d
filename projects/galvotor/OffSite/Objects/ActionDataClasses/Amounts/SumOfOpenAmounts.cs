/*
 * Sums open amounts into the inherited Data.SummaryData, which stays zero until the first
 * AddAmount call.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDescription("The sum of the open amounts")]
[LanguageDisplayName("Sum of open amounts")]
public class SumOfOpenAmounts : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfOpenAmounts()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Each call adds in place, so 2.5 added twice gives a total of 5.0.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
