/*
 * Parses a six-part schedule of minute, hour, day, month, day-of-week and year into field objects
 * and finds the times it matches. Parse checks and splits the text, and the private constructor
 * builds one read-only field per part. GetNext steps one minute past a start time and resolves
 * each calendar part with the fields' Next and First values, carrying into the next larger part
 * when a field has no value. It then filters by day of week and year, and calls itself again when
 * either check fails. GetAll feeds each match back into GetNext to collect matches before an end.
 */
namespace galvotor.Common.Scheduling.Cron.galvotor.Common.Scheduling.CronFunctions {
    using System;
    using System.Collections.Generic;

    public class CronEntryException : Exception {
        public CronEntryException(string message) : base(message) { }
    }

    public class CronSchedule
    {
        readonly SecondField m_minutes;
        readonly HourField m_hours;
        readonly DayOfMonthField m_days;
        readonly MonthField m_months;
        readonly DayOfWeekField m_daysOfWeek;
        readonly YearField m_years;
        
        CronSchedule(string minutes, string hours, string days, string months, string daysOfWeek, string years)
        {
            m_minutes = new SecondField(minutes);
            m_hours = new HourField(hours);
            m_days = new DayOfMonthField(days);
            m_months = new MonthField(months);
            m_daysOfWeek = new DayOfWeekField(daysOfWeek);
            m_years = new YearField(years);
            
        }
        
        /// <summary>
        /// Sets the day-of-week part to * and fills the other five parts from dt, or from the
        /// current UTC time when dt is null, in the order Parse reads them.
        /// </summary>
        public static string ConvertDateTimeToCron(DateTime? dt)
        {
            string minutes = string.Empty;
            if (dt.HasValue)
            {
                minutes = string.Format("{0} {1} {2} {3} * {4}", dt.Value.Minute, dt.Value.Hour, dt.Value.Day, dt.Value.Month, dt.Value.Year);
            }
            else
            {
                minutes = string.Format("{0} {1} {2} {3} * {4}", DateTime.UtcNow.Minute, DateTime.UtcNow.Hour, DateTime.UtcNow.Day, DateTime.UtcNow.Month, DateTime.UtcNow.Year);
                
            }
            return minutes;
        }
        /// <summary>
        /// The text is split on single spaces only, so doubled spaces add empty parts, and the text
        /// is then rejected here or by the six-argument Parse.
        /// </summary>
        public static CronSchedule Parse(string cronExpression) {
            if (string.IsNullOrEmpty(cronExpression)) {
                throw new ArgumentException("CronSchedule expression is null, or empty.");
            }

            var cron = cronExpression.Split(' ');
            if (cron.Length != 6) {
                throw new ArgumentException("CronSchedule expression is'nt valid.");
            }

            return Parse(cron[0],cron[1],cron[2],cron[3],cron[4],cron[5]);
        }
        
        public static CronSchedule Parse(string minutes, string hours, string days, string months, string daysOfWeek, string years)
        {
            if (string.IsNullOrEmpty(minutes) ) 
            {
                throw new ArgumentException("CronSchedule parameter, has left.");
            }

            if (string.IsNullOrEmpty(hours)) {
                throw new ArgumentException("CronSchedule parameter, has left.");
            }

            if (string.IsNullOrEmpty(days)) {
                throw new ArgumentException("CronSchedule parameter, has left.");
            }

            if (string.IsNullOrEmpty(months)) {
                throw new ArgumentException("CronSchedule parameter, has left.");
            }

            if (string.IsNullOrEmpty(daysOfWeek)) {
                throw new ArgumentException("CronSchedule parameter, has left.");
            }
            if (string.IsNullOrEmpty(years)) {
                throw new ArgumentException("CronSchedule parameter, has left.");
            }

            return new CronSchedule(minutes, hours, days, months, daysOfWeek, years);
        }
        
        /// <summary>
        /// Each match becomes the next start, and GetNext looks from one minute after its start, so
        /// results increase; the loop stops at the first false, which includes reaching end.
        /// </summary>
        public List<DateTime> GetAll(DateTime start, DateTime end) {
            var result = new List<DateTime>();
            DateTime current;
            while(start <= end) 
            {
                if(GetNext(start, end, out current) == false) 
                {
                    break;
                }
                result.Add(current);
                start = current;
            }
            return result;
        }
        
        public bool GetNext(DateTime start, out DateTime next) {
            return GetNext(start, DateTime.MaxValue, out next);
        }
        
        /// <summary>
        /// Resolves the year, then the minute, hour, day and month. A field whose Next returns
        /// CronField.NoValue wraps to its First and carries one into the next larger part, and any
        /// forward jump resets the smaller parts to First.
        /// </summary>
        public bool GetNext(DateTime start, DateTime end, out DateTime next)
        {
            next = DateTime.MinValue;
            int minute, hour, day, month, year;
            int tmp_minute, tmp_hour, tmp_day, tmp_month, tmp_year;

            // Seconds are dropped when dt is built, so a start of 10:45:30 is searched from 10:46
            // and the result is later than start.
            DateTime result = start.AddMinutes(1);
            tmp_minute = result.Minute;
            tmp_hour = result.Hour;
            tmp_day = result.Day;
            tmp_month = result.Month;
            tmp_year = result.Year;


            year = m_years.Next(tmp_year);
            if (year == CronField.NoValue)
            {
                return false;
            }
            // A later allowed year rules out the rest of the current year, so the search restarts
            // at that year's first minute.
            if (year > tmp_year)
            {
                tmp_minute = 0;
                tmp_hour = 0;
                tmp_day = 1;
                tmp_month = 1;
            }

            minute = m_minutes.Next(tmp_minute);

            if (minute == CronField.NoValue)
            {
                minute = m_minutes.First;
                tmp_hour = tmp_hour + 1;
            }

            hour = m_hours.Next(tmp_hour);
            if (hour == CronField.NoValue)
            {
                minute = m_minutes.First;
                hour = m_hours.First;
                tmp_day = tmp_day + 1;

            }
            else
                if (hour > tmp_hour)
            {
                minute = m_minutes.First;
            }

            day = m_days.Next(tmp_day);

            if (day == CronField.NoValue)
            {
                minute = m_minutes.First;
                hour = m_hours.First;
                day = m_days.First;
                tmp_month++;

                // A carry past December wraps the month and increments the year; the Values check
                // below validates that year.
                if (tmp_month > 12)
                {
                    tmp_month = 1;
                    year++;
                }
            }
            else
                if (day > tmp_day)
            {
                minute = m_minutes.First;
                hour = m_hours.First;

            }

            // The chosen day can fall past the end of the month, such as 31 in a 30-day month, so
            // the search moves on month by month until the day fits.
            while (day > DateTime.DaysInMonth(year, tmp_month))
            {
                minute = m_minutes.First;
                hour = m_hours.First;
                day = m_days.First;
                tmp_month++;
            }

            month = m_months.Next(tmp_month);

            if (month == CronField.NoValue)
            {
                minute = m_minutes.First;
                hour = m_hours.First;
                day = m_days.First;
                month = m_months.First;
                year++;
            }
            else
                if (month > tmp_month)
            {
                minute = m_minutes.First;
                hour = m_hours.First;
                day = m_days.First;
            }

            // Repeats the fit check against the resolved month, moving to the next allowed month
            // or wrapping into the following year.
            while (day > DateTime.DaysInMonth(year, month))
            {
                minute = m_minutes.First;
                hour = m_hours.First;
                day = m_days.First;
                month = m_months.Next(month + 1);
                if (month == CronField.NoValue)
                {
                    minute = m_minutes.First;
                    hour = m_hours.First;
                    day = m_days.First;
                    month = m_months.First;
                    year++;
                }
            }

            DateTime dt = new DateTime(year, month, day, hour, minute, 0, 0);

            // End is exclusive, so a match equal to end is not returned.
            if (dt >= end)
            {
                return false;
            }

            // The day of week is compared as DayOfWeek's number, Sunday 0 through Saturday 6. The
            // year is checked again because the carries above can step past an allowed year.
            if (m_daysOfWeek.Values.Contains((int)dt.DayOfWeek) && (m_years.Values.Contains(dt.Year)))
            {
                next = dt;
                return true;
            }
            else if (m_daysOfWeek.Values.Contains((int)dt.DayOfWeek) == false)
            {
                // Restarting from 23:59 of the rejected day makes the next search begin at
                // midnight of the following day. The recursive call keeps the caller's end.
                return GetNext(new DateTime(year, month, day, 23, 59, 0, 0), end, out next);    // 23:59 is the last minute
            }
            else
            {
                // The year is not allowed, so the search continues from the first minute of the
                // following year, still up to the caller's end.
                return GetNext(new DateTime(year + 1, 1, 1, 0, 0, 0, 0), end, out next);
            }

        }
        
        /// <summary>
        /// Joins each field's Expression with single spaces, in the order Parse reads them.
        /// </summary>
        public override string ToString() {
            return m_minutes.Expression + " " + m_hours.Expression + " " + m_days.Expression + " " + m_months.Expression + " " + m_daysOfWeek.Expression + " " + m_years.Expression;
        }
    }
}
