/*
 * Keeps a running decimal total of foreign-currency debit amounts in the inherited
 * Data.SummaryData. The total starts at zero and each AddAmount call raises it.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Amounts;

[LanguageDisplayName("Sum of debit amounts (FC)")]
[LanguageDescription("The sum of the debit amounts in foreign currency")]
public class SumOfDebitAmountsFC : ActionDataHolder<ActionDataSummary<decimal>>
{
    public SumOfDebitAmountsFC()
    {
        Data.SummaryData = decimal.Zero;
    }

    public void AddAmount(decimal amount)
    {
        Data.SummaryData += amount;
    }
}
