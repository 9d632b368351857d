/*
 * Counts changed records as a long summary. The constructor starts the count at zero and each
 * AddRecord call adds one, so three calls leave 3.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Records {
    [LanguageDisplayName("Number of changed records")]
    [LanguageDescription("The number of changed records")]
    public class NumberOfChangedRecords : ActionDataHolder<ActionDataSummary<long>> {

        public NumberOfChangedRecords() {
            Data.SummaryData = 0;
        }

        public void AddRecord() {
            Data.SummaryData++;
        }
    }
}
