/*
 * Holds the default English texts for a schedule execution report, each set by the LanguageItem
 * attribute on a string property of this LanguageItemsBase subclass.
 */
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Application.Scheduler
{
    public class LanguageItems : Library.Language.Objects.LanguageItemsBase
    {
        public LanguageItems()
        {
            // Deliberately left empty
        }

        /// <summary>
        /// The success and fail subjects each carry one {0} slot for a single formatting argument,
        /// as does the error message.
        /// </summary>
        [LanguageItem("Success: Execution of schedule '{0}'")]
        public string ScheduleReportSubjectSuccess { get; set; }

        [LanguageItem("Fail: Execution of schedule '{0}'")]
        public string ScheduleReportSubjectFail { get; set; }

        [LanguageItem("An error occurred: '{0}'")]
        public string ScheduleReportErrorMessage { get; set; }

        [LanguageItem("Executed tasks:")]
        public string ScheduleReportTasksExecuted { get; set; }

        [LanguageItem("No tasks were executed.")]
        public string ScheduleReportNoTasksExecuted { get; set; }

        /// <summary>
        /// With only "{0}" as its text, this heading is exactly the one value formatted into it.
        /// </summary>
        [LanguageItem("{0}")]
        public string ScheduleReportTaskHeading { get; set; }

        [LanguageItem("Info:")]
        public string ScheduleReportTaskInfoHeading { get; set; }

        [LanguageItem("Errors:")]
        public string ScheduleReportTaskErrorHeading { get; set; }
    }
}
