using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account.SchedulerParamTypes
{
    // Daily --------------------------------------------------------------------------------------

    /// <summary>
    /// DailyEveryNDays, all numeric params are string type because
    /// this same structure of parameters is used for NumericDropDown and
    /// CronStatement and they require as result the string numbers in result.
    /// </summary>
    public class ScheduleRecurrenceDailyEveryNDays
    {
        /// <summary>
        /// The class has no DataContract attribute, so a DataContractSerializer ignores these
        /// DataMember markings and serializes all public properties.
        /// </summary>
        [DataMember]
        public string DailyEveryNDaysNumericParam1 { get; set; }

        [DataMember]
        public string DailyEveryNDaysNumericParam2 { get; set; }
    }

    /// <summary>
    /// Daily, every working day
    /// </summary>
    public class ScheduleRecurrenceDailyEveryWorkingDay
    {
        
    }


    // Weekly -------------------------------------------------------------------------------------

    /// <summary>
    /// Weekly on the selected weekdays, every N weeks.
    /// </summary>
    public class ScheduleRecurrenceWeekly
    {
        [DataMember]
        public string WeeklyEveryNWeeksNumericParam1 { get; set; }

        [DataMember]
        public bool MondaySelected { get; set; }

        [DataMember]
        public bool TuesdaySelected { get; set; }

        [DataMember]
        public bool WednesdaySelected { get; set; }

        [DataMember]
        public bool ThursdaySelected { get; set; }

        [DataMember]
        public bool FridaySelected { get; set; }

        [DataMember]
        public bool SaturdaySelected { get; set; }

        [DataMember]
        public bool SundaySelected { get; set; }
    }


    // Monthly ------------------------------------------------------------------------------------

    /// <summary>
    /// Every N days of E Nmonths.
    /// </summary>
    public class ScheduleRecurrenceMonthlyEveryNDays
    {
        [DataMember]
        public string MonthlyEveryNDaysNumericParam1 { get; set; }

        [DataMember]
        public string MonthlyEveryNDaysNumericParam2 { get; set; }
    }

    /// <summary>
    /// Every N weekday of Every N months
    /// </summary>
    public class ScheduleRecurrenceMonthlyNthWeekday
    {
        /// <summary>
        /// Unlike the other parameter classes these two values are ints, while the third stays a
        /// string.
        /// </summary>
        [DataMember]
        public int MonthlyNthWeekDayOfEveryNMonthsParam1 { get; set; }

        [DataMember]
        public int MonthlyNthWeekDayOfEveryNMonthsParam2 { get; set; }

        [DataMember]
        public string MonthlyNthWeekDayOfEveryNMonthsParam3 { get; set; }
    }
}
