/*
 * Counts records as a long summary. The constructor starts the count at zero and each AddRecord
 * call adds one, so five calls leave 5.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Records {
    [LanguageDisplayName("Number of records")]
    [LanguageDescription("The number of records")]
    public class NumberOfRecords : ActionDataHolder<ActionDataSummary<long>> {

        public NumberOfRecords() {
            Data.SummaryData = 0;
        }

        public void AddRecord() {
            Data.SummaryData++;
        }
    }
}
