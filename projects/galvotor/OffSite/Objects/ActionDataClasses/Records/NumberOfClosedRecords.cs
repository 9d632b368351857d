/*
 * Counts closed records as a long summary. The constructor starts the count at zero and each
 * AddRecord call adds one, so three calls leave 3.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Records {
    [LanguageDisplayName("Number of closed records")]
    [LanguageDescription("The number of closed records")]
    public class NumberOfClosedRecords : ActionDataHolder<ActionDataSummary<long>> {

        public NumberOfClosedRecords() {
            Data.SummaryData = 0;
        }

        public void AddRecord() {
            Data.SummaryData++;
        }
    }
}
