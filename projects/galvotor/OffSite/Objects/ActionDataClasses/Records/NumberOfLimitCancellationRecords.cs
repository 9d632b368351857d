/*
 * Holds a long summary counting limit cancellation records. The constructor sets it to zero, and
 * this class itself offers no method to increase it.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Records {
    [LanguageDisplayName("Number of limit cancellation records")]
    [LanguageDescription("The number of limit cancellation records")]
    public class NumberOfLimitCancellationRecords : ActionDataHolder<ActionDataSummary<long>> {

        public NumberOfLimitCancellationRecords() {
            Data.SummaryData = 0;
        }
    }
}
