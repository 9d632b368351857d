/*
 * Accumulates open credit amounts in foreign currency in the ActionDataHolder's Data.SummaryData,
 * which starts at decimal.Zero.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDescription("The sum of the open amounts credit in foreign currency")]
[LanguageDisplayName("Sum of open amounts credit (FC)")]
public class SumOfOpenAmountsCreditFC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfOpenAmountsCreditFC()
    {
        Data.SummaryData = decimal.Zero;
    }

    /// <summary>
    /// The amount is added as given, so the caller decides what sign credit values carry.
    /// </summary>
    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
