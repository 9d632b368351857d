/*
 * Holds the user-facing text for the scheduling screens as one string property per label, button
 * caption, column header, tab caption, list value and summary phrase. Each property carries a
 * LanguageItem attribute whose argument is an English default. Some defaults are whole labels.
 * Others are fragments that read as a sentence when set in order around input fields. A further
 * group are composite format strings with numbered placeholders that must be filled before
 * display. The class holds values only and adds no logic beyond what LanguageItemsBase provides.
 */
using galvotor.Library.Language.Objects;

namespace galvotor.Common.UI.Scheduling
{
    /// <summary>
    /// Every member is a public auto-property, so it starts as null, and the attribute text does
    /// not become its initial value. Any code can replace a value at any time, and the last
    /// assignment wins.
    /// </summary>
    public class LanguageItems : LanguageItemsBase
    {
        #region Base UI Language Items
        /// <summary>
        /// This caption and the column headers after it share defaults such as Id and Name with
        /// later entries. They are still separate properties, so each place can carry its own
        /// wording.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Create")]
        public string ScheduleControlCreateScheduleBtn { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Delete")]
        public string ScheduleControlDeleteScheduleBtn { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Id")]
        public string ScheduleControlScheduleColumnId { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Name")]
        public string ScheduleControlScheduleColumnName { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Status")]
        public string ScheduleControlScheduleColumnStatus { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Triggers")]
        public string ScheduleControlScheduleColumnTriggers { get; set; }

        /// <summary>
        /// These two headers hold only the caption text for their columns. How the date and time
        /// values themselves are formatted is decided elsewhere.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Next run time")]
        public string ScheduleControlScheduleColumnNextRunDateTime { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Last run time")]
        public string ScheduleControlScheduleColumnLastRunDateTime { get; set; }

        /// <summary>
        /// The name prefix changes here to ScheduleConfigurationControl. Tab captions, a field
        /// label and trigger column headers are mixed in one run, so declaration order does not
        /// group entries by kind.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("General")]
        public string ScheduleConfigurationControlTabGeneral { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Name")]
        public string ScheduleConfigurationControlScheduleNameLabel { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Triggers")]
        public string ScheduleConfigurationControlTabTriggers { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Id")]
        public string ScheduleConfigurationControlTriggerColumnId { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Enabled")]
        public string ScheduleConfigurationControlTriggerColumnEnabled { get; set; }

        /// <summary>
        /// This is the header for the recurrence type column. The three entries after it hold the
        /// wording of each type value. Their defaults match the Daily, Weekly and Monthly button
        /// captions further down, but the two sets are separate keys.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Trigger")]
        public string ScheduleConfigurationControlTriggerColumnSelectedScheduleRecurrenceDefinitionType { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Daily")]
        public string ScheduleConfigurationControlTriggerColumnSelectedScheduleRecurrenceDefinitionTypeDaily { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Weekly")]
        public string ScheduleConfigurationControlTriggerColumnSelectedScheduleRecurrenceDefinitionTypeWeekly { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Monthly")]
        public string ScheduleConfigurationControlTriggerColumnSelectedScheduleRecurrenceDefinitionTypeMonthly { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Details")]
        public string ScheduleConfigurationControlTriggerColumnDetails { get; set; }
        /// <summary>
        /// These are more tab captions. Another one, with the default Report, is declared near the
        /// end as ScheduleConfigurationControlTabProfile, so find it by property name rather than
        /// by its English text.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Actions")]
        public string ScheduleConfigurationControlTabActions { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("History")]
        public string ScheduleConfigurationControlTabHistory { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("OK")]
        public string ScheduleConfigurationControlOkBtn { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Cancel")]
        public string ScheduleConfigurationControlCancelBtn { get; set; }

        /// <summary>
        /// The trigger editor texts begin here, under the ScheduleTriggerControl prefix. They are
        /// independent of the configuration grid's recurrence values above, even where the defaults
        /// are identical.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Daily")]
        public string ScheduleTriggerControlDailyBtn { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Weekly")]
        public string ScheduleTriggerControlWeeklyBtn { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Monthly")]
        public string ScheduleTriggerControlMonthlyBtn { get; set; }

        /// <summary>
        /// The trailing colon is part of the stored default. A translation therefore has to supply
        /// whatever punctuation it needs itself.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Start:")]
        public string ScheduleTriggerControlStartTimeTextBox { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Enable")]
        public string ScheduleTriggerControlEnableScheduleCheckBox { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Repeat task every:")]
        public string ScheduleTriggerControlRepeatTaskEveryCheckBox { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("For a duration of:")]
        public string ScheduleTriggerControlForADurationOfTextBox { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Expire")]
        public string ScheduleTriggerControlExpireCheckBox { get; set; }

        /// <summary>
        /// Unit words are stored as fixed singular and plural entries, such as hour and hours,
        /// rather than produced by formatting. Choosing the right form is left to whatever reads
        /// them. Minutes has only a plural entry and day only a singular one.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("indefinitely")]
        public string ScheduleTriggerControlIndefinitely { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("minutes")]
        public string ScheduleTriggerControlMinutes { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("hour")]
        public string ScheduleTriggerControlHour { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("hours")]
        public string ScheduleTriggerControlHours { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("day")]
        public string ScheduleTriggerControlDay { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("OK")]
        public string ScheduleTriggerControlOKBtn { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Cancel")]
        public string ScheduleTriggerControlCancelBtn { get; set; }

        /// <summary>
        /// These are the words on either side of a number field. Read in order with a value between
        /// them, they give, for example, Every 3 day(s), starting at day of month:.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Every")]
        public string ScheduleTriggerControlDailyEveryNDaysTextbox1 { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("day(s), starting at day of month:")]
        public string ScheduleTriggerControlDailyEveryNDaysTextbox3 { get; set; }

        /// <summary>
        /// This is an alternative daily wording that takes no number, unlike the pair of fragments
        /// above.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Every working day")]
        public string ScheduleTriggerControDailyEveryWorkingdayTextbox { get; set; }

        /// <summary>
        /// Seven weekday labels are declared from Monday through Sunday. The same seven names
        /// appear twice more below under other prefixes, each as its own key, so changing one set
        /// leaves the others untouched.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Monday")]
        public string ScheduleTriggerControlWeeklyMondayLabel { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Tuesday")]
        public string ScheduleTriggerControlWeeklyTuesdayLabel { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Wednesday")]
        public string ScheduleTriggerControlWeeklyWednesdayLabel { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Thursday")]
        public string ScheduleTriggerControlWeeklyThursdayLabel { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Friday")]
        public string ScheduleTriggerControlWeeklyFridayLabel { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Saturday")]
        public string ScheduleTriggerControlWeeklySaturdayLabel { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Sunday")]
        public string ScheduleTriggerControlWeeklySundayLabel { get; set; }

        /// <summary>
        /// These are five ordinal words, First to Fifth. Together with the seven day names that
        /// follow, they form two separate lists of values for the monthly options, and each item is
        /// its own key.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("First")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceFirst { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Second")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceSecond { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Third")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceThird { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Fourth")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceFourth { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Fifth")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceFifth { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Monday")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceMonday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Tuesday")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceTuesday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Wednesday")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceWednesday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Thursday")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceThursday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Friday")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceFriday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Saturday")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceSaturday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Sunday")]
        public string ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceSunday { get; set; }

        /// <summary>
        /// These three fragments, read in order with values in the gaps, form a phrase such as Day
        /// 15 of every 2 month(s). The next three do the same for the ordinal form, with two
        /// choices and a number filling the gaps, for example The Second Tuesday of every 3
        /// month(s).
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Day")]
        public string ScheduleTriggerControlMonthlyEveryNthDayOfEveryNthMonthTextbox1 { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("of every")]
        public string ScheduleTriggerControlMonthlyEveryNthDayOfEveryNthMonthTextbox2 { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("month(s)")]
        public string ScheduleTriggerControlMonthlyEveryNthDayOfEveryNthMonthTextbox3 { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("The")]
        public string ScheduleTriggerControlMonthlyTheNthXOfEveryNMonthsTextBox1 { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("of every")]
        public string ScheduleTriggerControlMonthlyTheNthXOfEveryNMonthsTextBox2 { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("month(s)")]
        public string ScheduleTriggerControlMonthlyTheNthXOfEveryNMonthsTextBox3 { get; set; }

        /// <summary>
        /// Composite format strings start here. Under string.Format each {n} is replaced by
        /// argument n. A call with fewer arguments than the highest index plus one throws
        /// FormatException. For example, formatting this entry with 08:00 gives At 08:00 every.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("At {0} every")]
        public string SchedulerToolsTriggerAtTimeEvery { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("starting {0}")]
        public string SchedulerToolsTriggerStartingAtDate { get; set; }

        /// <summary>
        /// This entry takes two placeholders. With 15 minutes and 1 hour as arguments the result is
        /// repeat every 15 minutes during 1 hour. A translation may move {0} and {1} to suit its
        /// grammar, but any literal brace it adds must be doubled.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("repeat every {0} during {1}")]
        public string SchedulerToolsTriggerRepeatEveryNDuringN { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("expire at {0}")]
        public string SchedulerToolsTriggerExpireAtN { get; set; }

        /// <summary>
        /// These two entries contain no placeholders, so they need no arguments and can be shown as
        /// they are.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Multiple triggers defined")]
        public string SchedulerToolsTriggerMultipleTriggersDefined { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Undefined")]
        public string SchedulerToolsTriggerUndefined { get; set; }

        /// <summary>
        /// This entry expects two arguments in the order {0}, {1}. Whatever surrounds the
        /// placeholders in the stored text is reproduced exactly around the inserted values.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("{0} day(s), starting at month{1}")]
        public string SchedulerToolsTriggerDailyEveryNDaysStartingAtMonthN { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("working day")]
        public string SchedulerToolsTriggerDailyEveryWorkingday { get; set; }

        /// <summary>
        /// The plain and numbered week phrases are separate keys. The first takes no argument. The
        /// second, formatted with 2, gives of every 2 weeks.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("of every week")]
        public string SchedulerToolsTriggerWeeklyEveryWeek { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("of every {0} weeks")]
        public string SchedulerToolsTriggerWeeklyEveryNWeeks { get; set; }

        /// <summary>
        /// The weekday names appear again here under the SchedulerToolsTrigger prefix. This lets
        /// summary wording differ from the editor's labels without affecting them.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Monday")]
        public string SchedulerToolsTriggerWeeklyMonday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Tuesday")]
        public string SchedulerToolsTriggerWeeklyTuesday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Wednesday")]
        public string SchedulerToolsTriggerWeeklyWednesday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Thursday")]
        public string SchedulerToolsTriggerWeeklyThursday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Friday")]
        public string SchedulerToolsTriggerWeeklyFriday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Saturday")]
        public string SchedulerToolsTriggerWeeklySaturday { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Sunday")]
        public string SchedulerToolsTriggerWeeklySunday { get; set; }

        /// <summary>
        /// This takes two arguments. With 15 and 2 it yields day 15 of every 2 month(s).
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("day {0} of every {1} month(s)")]
        public string SchedulerToolsTriggerMonthlyDayNOfEveryNMonths { get; set; }

        /// <summary>
        /// This takes three placeholders. With Second, Tuesday and 3 it gives the Second Tuesday of
        /// every 3 month(s). An argument list shorter than three makes formatting throw.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("the {0} {1} of every {2} month(s)")]
        public string SchedulerToolsTriggerMonthlyNWeekDayOfEveryNMonths { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Scheduled Task")]
        public string SchedulerTaskName { get; set; }

        /// <summary>
        /// This takes two placeholders, the account in {0} and the user in {1}. Both must be
        /// supplied, in that order.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Run scheduled tasks associated with Account: {0} and User: {1}")]
        public string SchedulerTaskDescription { get; set; }

        /// <summary>
        /// The remaining entries are mostly captions and labels for task and schedule management.
        /// Several repeat earlier defaults under keys of their own.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Windows task scheduler")]
        public string LabelTaskSchedulerText { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Password")]
        public string LabelWindowsPasswordText { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Is high priority")]
        public string cbIsHighPriority { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Remove task")]
        public string ButtonRemoveTaskText { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Add task")]
        public string ButtonAddTaskText { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Manual")]
        public string ButtonManual { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Schedules")]
        public string LabelCollectorScheduleText { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Report")]
        public string ScheduleConfigurationControlTabProfile { get; set; }

        /// <summary>
        /// This is a third pair of OK and Cancel captions. Like the earlier pairs it has separate
        /// keys, so the wording can differ per dialog.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Cancel")]
        public string SchedulingScheduleTaskControlCancelBtnText { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("OK")]
        public string SchedulingScheduleTaskControlOkBtnText { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Sequence")]
        public string SchedulingScheduleTaskControllblSequenceText { get; set; }

        [galvotor.Library.Language.Objects.Attributes.LanguageItem("lConcurrent Execution Allowed")]
        public string SchedulingScheduleTaskControllblConcurrentExecutionAllowedTex { get; set; }

        /// <summary>
        /// This is the last entry. A new entry follows the same pattern: a LanguageItem attribute
        /// with its default text, above a public string auto-property with a name not already used
        /// in the class.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Task")]
        public string SchedulingScheduleTaskControllblTaskText { get; set; }

        #endregion
    }
}
