/*
 * Counts new records as a long summary. The constructor starts the count at zero and each
 * AddRecord call adds one, so two calls leave 2.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Records {
    [LanguageDisplayName("Number of new records")]
    [LanguageDescription("The number of new records")]
    public class NumberOfNewRecords : ActionDataHolder<ActionDataSummary<long>> {

        public NumberOfNewRecords() {
            Data.SummaryData = 0;
        }

        public void AddRecord() {
            Data.SummaryData++;
        }
    }
}
