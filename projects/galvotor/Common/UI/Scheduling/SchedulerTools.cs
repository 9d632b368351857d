/*
 * Turns stored schedule triggers into readable text in the selected language.
 * TriggerToTriggerDescription joins a start time, a recurrence phrase, the start date and an
 * optional expiry, all built from language format strings. GetRecurrenceDescription picks the
 * phrase by matching the trigger's stored type name against the recurrence classes' full names,
 * then reading the serialized definition into that class with JsonConverter. The two monthly lists
 * serve both the combo boxes and the nth-weekday text, which looks its values up by key. The
 * language items are fetched on every Language read, so a new SelectedLanguage applies from the
 * next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.SchedulerParamTypes;
using galvotor.Library.Converters;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.Helper;

namespace galvotor.Common.UI.Scheduling
{
    /// <summary>
    /// Texts and choice lists of the schedule views in the selected language: the one-line
    /// description of a schedule's triggers and the lists of the monthly combo boxes.
    /// </summary>
    public class SchedulerTools
    {
        /// <summary>
        /// The language of the texts; the global language until a control sets its own.
        /// </summary>
        public string SelectedLanguage { get; set; }

        private LanguageItems Language
        {
            // A null SelectedLanguage falls back to the global language code; nothing is kept
            // between reads.
            get { return LanguageManager.Language<LanguageItems>(SelectedLanguage ?? LanguageSetter.GlobalLanguageCode); }
        }

        /// <summary>
        /// The occurrence in the month: positions 0 to 4 are the 1st to 4th and the last, keyed 1
        /// to 5, in the order the trigger control maps them.
        /// </summary>
        public List<KeyValuePair<int, string>> GetListOfMonthlySequence()
        {
            // Read once, so the five texts come from a single lookup.
            var language = Language;
            return new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceFirst),
                new KeyValuePair<int, string>(2, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceSecond),
                new KeyValuePair<int, string>(3, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceThird),
                new KeyValuePair<int, string>(4, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceFourth),
                new KeyValuePair<int, string>(5, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox1DataSourceFifth)
            };
        }

        /// <summary>
        /// The weekdays from Monday to Sunday, keyed 1 to 6 and Sunday 0, in the order the
        /// trigger control maps them.
        /// </summary>
        public List<KeyValuePair<int, string>> GetListOfMonthlySequenceDay()
        {
            var language = Language;
            return new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceMonday),
                new KeyValuePair<int, string>(2, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceTuesday),
                new KeyValuePair<int, string>(3, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceWednesday),
                new KeyValuePair<int, string>(4, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceThursday),
                new KeyValuePair<int, string>(5, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceFriday),
                new KeyValuePair<int, string>(6, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceSaturday),
                new KeyValuePair<int, string>(0, language.ScheduleTriggerControlPopulateComboBoxesMonthlyMonthlyComboBox2DataSourceSunday)
            };
        }

        /// <summary>
        /// "Undefined" without triggers, "Multiple triggers defined" for more than one, else the
        /// description of the single trigger.
        /// </summary>
        public string ListOfTriggersToTriggerDescription(List<OfflineScheduleTrigger> triggers)
        {
            // A null list and an empty list give the same text.
            if (triggers == null || triggers.Count == 0)
            {
                return Language.SchedulerToolsTriggerUndefined;
            }

            // The count includes triggers flagged IsDeleted.
            if (triggers.Count > 1)
            {
                return Language.SchedulerToolsTriggerMultipleTriggersDefined;
            }

            return TriggerToTriggerDescription(triggers[0]);
        }

        /// <summary>
        /// For example "At 06:30 every working day, starting 2024-03-05, expire at 2024-12-31
        /// 23:00"; a trigger of an unknown recurrence type gives "Undefined".
        /// </summary>
        public string TriggerToTriggerDescription(OfflineScheduleTrigger trigger)
        {
            var language = Language;
            // A null phrase marks a recurrence type that none of the branches below recognizes.
            var pattern = GetRecurrenceDescription(trigger, language);
            if (pattern == null)
            {
                return language.SchedulerToolsTriggerUndefined;
            }

            // ToLocalTime treats a value of unspecified kind as UTC.
            var start = trigger.StartBoundryDateTime.ToLocalTime();
            // The time uses the 24-hour HH:mm format and the date uses yyyy-MM-dd. The parts are
            // joined as time phrase, a space, the recurrence phrase, a comma, then the start-date
            // phrase.
            var description = string.Format(language.SchedulerToolsTriggerAtTimeEvery, start.ToString("HH:mm")) + " " + pattern + ", " +
                              string.Format(language.SchedulerToolsTriggerStartingAtDate, start.ToString("yyyy-MM-dd"));
            // Only a value of 1 adds the expiry; any other value leaves it out.
            if (trigger.ExpireEnable == 1)
            {
                // Unlike the start, the expiry shows both its date and its time.
                description += ", " + string.Format(language.SchedulerToolsTriggerExpireAtN, trigger.EndBoundryDateTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm"));
            }

            return description;
        }

        private string GetRecurrenceDescription(OfflineScheduleTrigger trigger, LanguageItems language)
        {
            // An exact, case-sensitive comparison with each class's full name.
            var type = trigger.SelectedScheduleRecurrenceDefinitionType;
            var serialized = trigger.SelectedScheduleRecurrenceDefinitionSerialized;

            if (type == typeof(ScheduleRecurrenceDailyEveryNDays).FullName)
            {
                // A null serialized value yields a definition with default values.
                var definition = Read<ScheduleRecurrenceDailyEveryNDays>(serialized);
                // The second parameter is handed to the format with a leading space already added.
                return string.Format(language.SchedulerToolsTriggerDailyEveryNDaysStartingAtMonthN, definition.DailyEveryNDaysNumericParam1, " " + definition.DailyEveryNDaysNumericParam2);
            }

            if (type == typeof(ScheduleRecurrenceDailyEveryWorkingDay).FullName)
            {
                // This kind has nothing to configure, so no definition is read.
                return language.SchedulerToolsTriggerDailyEveryWorkingday;
            }

            if (type == typeof(ScheduleRecurrenceWeekly).FullName)
            {
                var definition = Read<ScheduleRecurrenceWeekly>(serialized);
                var days = new List<string>();
                // Days are listed Monday to Sunday, whatever order they were chosen in.
                if (definition.MondaySelected) days.Add(language.SchedulerToolsTriggerWeeklyMonday);
                if (definition.TuesdaySelected) days.Add(language.SchedulerToolsTriggerWeeklyTuesday);
                if (definition.WednesdaySelected) days.Add(language.SchedulerToolsTriggerWeeklyWednesday);
                if (definition.ThursdaySelected) days.Add(language.SchedulerToolsTriggerWeeklyThursday);
                if (definition.FridaySelected) days.Add(language.SchedulerToolsTriggerWeeklyFriday);
                if (definition.SaturdaySelected) days.Add(language.SchedulerToolsTriggerWeeklySaturday);
                if (definition.SundaySelected) days.Add(language.SchedulerToolsTriggerWeeklySunday);
                // The week count is text: empty or "1" gives the every-week phrase, while "3" is
                // passed to the every-N-weeks format.
                var weeks = string.IsNullOrEmpty(definition.WeeklyEveryNWeeksNumericParam1) || definition.WeeklyEveryNWeeksNumericParam1 == "1"
                    ? language.SchedulerToolsTriggerWeeklyEveryWeek
                    : string.Format(language.SchedulerToolsTriggerWeeklyEveryNWeeks, definition.WeeklyEveryNWeeksNumericParam1);
                // Monday and Friday with "3" give "Monday, Friday" followed by the every-3-weeks
                // text; with no days chosen, the text starts with a space.
                return string.Join(", ", days) + " " + weeks;
            }

            if (type == typeof(ScheduleRecurrenceMonthlyEveryNDays).FullName)
            {
                var definition = Read<ScheduleRecurrenceMonthlyEveryNDays>(serialized);
                return string.Format(language.SchedulerToolsTriggerMonthlyDayNOfEveryNMonths, definition.MonthlyEveryNDaysNumericParam1, definition.MonthlyEveryNDaysNumericParam2);
            }

            if (type == typeof(ScheduleRecurrenceMonthlyNthWeekday).FullName)
            {
                var definition = Read<ScheduleRecurrenceMonthlyNthWeekday>(serialized);
                // Keys come from the lists above: Param1 5 is the fifth entry and Param2 0 is
                // Sunday. An unknown key gives null, which string.Format writes as empty text.
                var sequence = GetText(GetListOfMonthlySequence(), definition.MonthlyNthWeekDayOfEveryNMonthsParam1);
                var day = GetText(GetListOfMonthlySequenceDay(), definition.MonthlyNthWeekDayOfEveryNMonthsParam2);
                return string.Format(language.SchedulerToolsTriggerMonthlyNWeekDayOfEveryNMonths, sequence, day, definition.MonthlyNthWeekDayOfEveryNMonthsParam3);
            }

            // Callers turn this null into the undefined text.
            return null;
        }

        private static string GetText(List<KeyValuePair<int, string>> list, int key)
        {
            // Gives the first matching text, or null when no key matches.
            return list.Where(x => x.Key == key).Select(x => x.Value).FirstOrDefault();
        }

        private static T Read<T>(string serialized) where T : new()
        {
            // Only null falls back to a new T; an empty string goes to the deserializer.
            return serialized != null ? JsonConverter.DeserializeObject<T>(serialized) : new T();
        }
    }
}
