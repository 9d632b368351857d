/*
 * Sums open amounts in foreign currency into Data.SummaryData from the base holder, which the
 * constructor sets to zero.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDescription("The sum of the open amounts in foreign currency")]
[LanguageDisplayName("Sum of open amounts (FC)")]
public class SumOfOpenAmountsFC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfOpenAmountsFC()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// Adding 40 and then -15 leaves 25.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
