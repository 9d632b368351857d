/*
 * Converts the OLE DB date and time structures to and from .NET DateTime, TimeSpan and
 * DateTimeOffset values. Each struct has a static Create that splits a .NET value into fields.
 * Each also has a _NoThrow conversion that validates the fields and returns an HResultCode, with a
 * default out value on failure. A plain conversion calls the _NoThrow one and, on failure, builds
 * a t_com_error from the field values and limits and calls raise on it. The static utility class
 * holds the range checks and the nanosecond-to-tick arithmetic shared by all of them. Checks run
 * date first, then time, then time zone, so the first failing part decides the code.
 */
using System;

using fendevio.lib.com;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// Checks shared by the OLE DB date and time structures. fraction is in nanoseconds
    /// (0..999999999); System.DateTime and TimeSpan keep 100 ns ticks, so the last two digits are
    /// cut off on the way to .NET and are zero on the way back.
    /// </summary>
    internal static class tagDB_DateTimeUtils
    {
        /// <summary>
        /// One second minus one nanosecond, the largest fraction accepted.
        /// </summary>
        public const uint c_MaxFraction = 999999999;
        /// <summary>
        /// One DateTime/TimeSpan tick is 100 ns, so fractions convert by dividing or multiplying by
        /// this.
        /// </summary>
        public const int c_NanosecondsPerTick = 100;
        /// <summary>
        /// Years 1..9999 are the range DateTime can hold.
        /// </summary>
        public const int c_MinYear = 1;
        public const int c_MaxYear = 9999;
        public const int c_MaxHour = 23;
        public const int c_MaxMinuteOrSecond = 59;

        /// <summary>
        /// year is signed, so zero and negative years fail here.
        /// </summary>
        public static bool IsYearInRange(short year)
        {
            return year >= c_MinYear && year <= c_MaxYear;
        }

        public static bool IsDateValid(short year, ushort month, ushort day)
        {
            // The month test short-circuits before DaysInMonth, which throws for a month outside
            // 1..12. The year must already be in range, which CheckDate ensures. Example: February
            // 29 of a non-leap year gives DaysInMonth 28, so the result is false.
            return month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(year, month);
        }

        public static bool IsTimeValid(ushort hour, ushort minute, ushort second, uint fraction)
        {
            // The fields are unsigned, so only upper bounds are needed; a second of 60 is
            // rejected.
            return hour <= c_MaxHour && minute <= c_MaxMinuteOrSecond && second <= c_MaxMinuteOrSecond && fraction <= c_MaxFraction;
        }

        /// <summary>
        /// S_OK, DB_E_DATAOVERFLOW for a year outside 1..9999, DB_E_CANTCONVERTVALUE for a
        /// date that does not exist.
        /// </summary>
        public static HResultCode CheckDate(short year, ushort month, ushort day)
        {
            // The year is tested first because IsDateValid calls DaysInMonth, which throws for a
            // year outside 1..9999. This order also makes a bad year report overflow rather than a
            // bad value.
            if (!IsYearInRange(year))
                return HResultCode.DB_E_DATAOVERFLOW;

            if (!IsDateValid(year, month, day))
                return HResultCode.DB_E_CANTCONVERTVALUE;

            return HResultCode.S_OK;
        }

        public static long FractionToTicks(uint fraction)
        {
            // Integer division truncates: 123456789 ns becomes 1234567 ticks, and the last two
            // digits are lost.
            return fraction / c_NanosecondsPerTick;
        }

        /// <summary>
        /// The part of a second of the ticks, in nanoseconds.
        /// </summary>
        public static uint TicksToFraction(long ticks)
        {
            // The remainder keeps only the ticks below one whole second. Example: ticks ending in
            // 1234567 give 123456700 ns. The largest remainder, 9999999, times 100 is 999999900,
            // which fits in uint.
            return (uint)((ticks % TimeSpan.TicksPerSecond) * c_NanosecondsPerTick);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// OLE DB DBDATE.
    /// </summary>
    [Serializable]
    public struct tagDBDATE
    {
        public short year;
        public ushort month;
        public ushort day;

        /// <summary>
        /// All fields are zero, so year 0 fails IsYearInRange and ToDateTime_NoThrow returns
        /// DB_E_DATAOVERFLOW for this value.
        /// </summary>
        public static readonly tagDBDATE Empty = new tagDBDATE();

        /// <summary>
        /// Only the date is taken; the time of day and Kind of value are dropped. DateTime years
        /// 1..9999 always fit in short.
        /// </summary>
        public static tagDBDATE Create(DateTime value)
        {
            tagDBDATE x;
            x.year = (short)value.Year;
            x.month = (ushort)value.Month;
            x.day = (ushort)value.Day;
            return x;
        }

        public HResultCode ToDateTime_NoThrow(out DateTime result)
        {
            // An out parameter must be assigned before any return, so failures leave MinValue.
            result = DateTime.MinValue;

            HResultCode hr = tagDB_DateTimeUtils.CheckDate(year, month, day);
            if (hr != HResultCode.S_OK)
                return hr;

            // The result is midnight of that day with DateTimeKind.Unspecified.
            result = new DateTime(year, month, day);
            return HResultCode.S_OK;
        }

        public DateTime ToDateTime()
        {
            DateTime result;
            HResultCode hr = ToDateTime_NoThrow(out result);
            if (hr != HResultCode.S_OK)
            {
                // The error carries the three fields plus the limits 1 and 9999 for the message.
                t_com_error err = new t_com_error(hr, com_err_src_id.oledb__tagDBDATE, com_err_msg_id.oledb__cant_cvt_dbdate_to_sys_date__5);
                err.push(year).push(month).push(day).push(tagDB_DateTimeUtils.c_MinYear).push(tagDB_DateTimeUtils.c_MaxYear).raise();
            }
            return result;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// OLE DB DBTIME: a time of day without fractions of a second.
    /// </summary>
    [Serializable]
    public struct tagDBTIME
    {
        public ushort hour;
        public ushort minute;
        public ushort second;

        public static readonly tagDBTIME Empty = new tagDBTIME();

        /// <summary>
        /// The fractions of a second are dropped. A negative value or one of a day or more is an
        /// error.
        /// </summary>
        public static tagDBTIME Create(TimeSpan value)
        {
            // A negative span is rejected before the Days test because its components are negative
            // too.
            if (value < TimeSpan.Zero)
            {
                t_com_error err = new t_com_error(HResultCode.DB_E_CANTCONVERTVALUE, com_err_src_id.oledb__tagDBTIME, com_err_msg_id.oledb__cant_cvt_sys_time_to_dbtime__5);
                err.push(value.Days).push(value.Hours).push(value.Minutes).push(value.Seconds).push(value.Milliseconds).raise();
            }
            // With negatives excluded, Days != 0 means a day or more. Example: 25 h has Days 1 and
            // Hours 1.
            if (value.Days != 0)
            {
                t_com_error err = new t_com_error(HResultCode.DB_E_DATAOVERFLOW, com_err_src_id.oledb__tagDBTIME, com_err_msg_id.oledb__cant_cvt_sys_timespan_to_dbtime__non_zero_days_count__4);
                err.push(value.Days).push(value.Hours).push(value.Minutes).push(value.Seconds).raise();
            }

            tagDBTIME x;
            // After the checks, Hours, Minutes and Seconds are 0..23 and 0..59. Example:
            // 10:00:00.9 becomes 10:00:00.
            x.hour = (ushort)value.Hours;
            x.minute = (ushort)value.Minutes;
            x.second = (ushort)value.Seconds;
            return x;
        }

        public HResultCode ToTimeSpan_NoThrow(out TimeSpan result)
        {
            result = TimeSpan.Zero;

            // DBTIME has no fraction field, so 0 is passed to reuse the shared check.
            if (!tagDB_DateTimeUtils.IsTimeValid(hour, minute, second, 0))
                return HResultCode.DB_E_CANTCONVERTVALUE;

            result = new TimeSpan(hour, minute, second);
            return HResultCode.S_OK;
        }

        public TimeSpan ToTimeSpan()
        {
            TimeSpan result;
            HResultCode hr = ToTimeSpan_NoThrow(out result);
            if (hr != HResultCode.S_OK)
            {
                t_com_error err = new t_com_error(hr, com_err_src_id.oledb__tagDBTIME, com_err_msg_id.oledb__cant_cvt_dbtime_to_sys_time__5);
                // The limits 23 and 59 follow the fields so the message can state the allowed
                // ranges.
                err.push(hour).push(minute).push(second).push(tagDB_DateTimeUtils.c_MaxHour).push(tagDB_DateTimeUtils.c_MaxMinuteOrSecond).raise();
            }
            return result;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// OLE DB DBTIME2: a time of day with nanoseconds.
    /// </summary>
    [Serializable]
    public struct tagDBTIME2
    {
        public ushort hour;
        public ushort minute;
        public ushort second;
        public uint fraction;

        public static readonly tagDBTIME2 Empty = new tagDBTIME2();

        /// <summary>
        /// A negative value or one of a day or more is an error.
        /// </summary>
        public static tagDBTIME2 Create(TimeSpan value)
        {
            if (value < TimeSpan.Zero)
            {
                t_com_error err = new t_com_error(HResultCode.DB_E_CANTCONVERTVALUE, com_err_src_id.oledb__tagDBTIME2, com_err_msg_id.oledb__cant_cvt_sys_time_to_dbtime2__6);
                err.push(value.Days).push(value.Hours).push(value.Minutes).push(value.Seconds).push(value.Milliseconds).push(value.Ticks).raise();
            }
            if (value.Days != 0)
            {
                t_com_error err = new t_com_error(HResultCode.DB_E_DATAOVERFLOW, com_err_src_id.oledb__tagDBTIME2, com_err_msg_id.oledb__cant_cvt_sys_timespan_to_dbtime2__non_zero_days_count__5);
                // The fraction is pushed so the message shows the sub-second part in nanoseconds.
                err.push(value.Days).push(value.Hours).push(value.Minutes).push(value.Seconds).push(tagDB_DateTimeUtils.TicksToFraction(value.Ticks)).raise();
            }

            tagDBTIME2 x;
            x.hour = (ushort)value.Hours;
            x.minute = (ushort)value.Minutes;
            x.second = (ushort)value.Seconds;
            // Example: 1.5 s is 15000000 ticks; the remainder is 5000000 ticks, giving 500000000
            // ns.
            x.fraction = tagDB_DateTimeUtils.TicksToFraction(value.Ticks);
            return x;
        }

        public HResultCode ToTimeSpan_NoThrow(out TimeSpan result)
        {
            result = TimeSpan.Zero;

            if (!tagDB_DateTimeUtils.IsTimeValid(hour, minute, second, fraction))
                return HResultCode.DB_E_CANTCONVERTVALUE;

            // FractionToTicks keeps the sum below the next second. Example: 999999999 ns adds
            // 9999999 ticks, so the largest result is 23:59:59.9999999.
            result = new TimeSpan(hour, minute, second) + TimeSpan.FromTicks(tagDB_DateTimeUtils.FractionToTicks(fraction));
            return HResultCode.S_OK;
        }

        public TimeSpan ToTimeSpan()
        {
            TimeSpan result;
            HResultCode hr = ToTimeSpan_NoThrow(out result);
            if (hr != HResultCode.S_OK)
            {
                t_com_error err = new t_com_error(hr, com_err_src_id.oledb__tagDBTIME2, com_err_msg_id.oledb__cant_cvt_dbtime2_to_sys_time__6);
                err.push(hour).push(minute).push(second).push(fraction).push(tagDB_DateTimeUtils.c_MaxHour).push(tagDB_DateTimeUtils.c_MaxMinuteOrSecond).raise();
            }
            return result;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// OLE DB DBTIMESTAMP: date and time with nanoseconds.
    /// </summary>
    [Serializable]
    public struct tagDBTIMESTAMP
    {
        public short year;
        public ushort month;
        public ushort day;
        public ushort hour;
        public ushort minute;
        public ushort second;
        public uint fraction;

        public static readonly tagDBTIMESTAMP Empty = new tagDBTIMESTAMP();

        public static tagDBTIMESTAMP Create(DateTime value)
        {
            tagDBTIMESTAMP x;
            x.year = (short)value.Year;
            x.month = (ushort)value.Month;
            x.day = (ushort)value.Day;
            x.hour = (ushort)value.Hour;
            x.minute = (ushort)value.Minute;
            x.second = (ushort)value.Second;
            // DateTime ticks count from midnight of year 1, so whole seconds fall on multiples of
            // TicksPerSecond. The remainder is therefore the sub-second part of this timestamp.
            x.fraction = tagDB_DateTimeUtils.TicksToFraction(value.Ticks);
            return x;
        }

        public HResultCode ToDateTime_NoThrow(out DateTime result)
        {
            result = DateTime.MinValue;

            // Any date failure returns before the time fields are looked at.
            HResultCode hr = tagDB_DateTimeUtils.CheckDate(year, month, day);
            if (hr != HResultCode.S_OK)
                return hr;

            if (!tagDB_DateTimeUtils.IsTimeValid(hour, minute, second, fraction))
                return HResultCode.DB_E_CANTCONVERTVALUE;

            // The fraction stays under one second, so AddTicks cannot pass 23:59:59.9999999 of the
            // last valid day, which is DateTime.MaxValue.
            result = new DateTime(year, month, day, hour, minute, second).AddTicks(tagDB_DateTimeUtils.FractionToTicks(fraction));
            return HResultCode.S_OK;
        }

        public DateTime ToDateTime()
        {
            DateTime result;
            HResultCode hr = ToDateTime_NoThrow(out result);
            if (hr == HResultCode.S_OK)
                return result;

            // The date is checked again only to choose the message. When the date passes, the
            // failure came from the time fields, and the second message is used with all six date
            // and time fields.
            if (tagDB_DateTimeUtils.CheckDate(year, month, day) != HResultCode.S_OK)
            {
                t_com_error err = new t_com_error(hr, com_err_src_id.oledb__tagDBTIMESTAMP, com_err_msg_id.oledb__cant_cvt_ts_to_sys_datetime__bad_date_part__5);
                err.push(year).push(month).push(day).push(tagDB_DateTimeUtils.c_MinYear).push(tagDB_DateTimeUtils.c_MaxYear).raise();
            }

            t_com_error err2 = new t_com_error(hr, com_err_src_id.oledb__tagDBTIMESTAMP, com_err_msg_id.oledb__cant_cvt_ts_to_sys_datetime__bad_time_part__6);
            err2.push(year).push(month).push(day).push(hour).push(minute).push(second).raise();
            return result;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// OLE DB DBTIMESTAMPOFFSET: local date and time with nanoseconds and the offset from UTC
    /// (timezone_hour and timezone_minute have the same sign).
    /// </summary>
    [Serializable]
    public struct tagDBTIMESTAMPOFFSET
    {
        public short year;
        public ushort month;
        public ushort day;
        public ushort hour;
        public ushort minute;
        public ushort second;
        public uint fraction;
        /// <summary>
        /// timezone_hour and timezone_minute must have the same sign, or one of them is zero;
        /// Helper__IsTimeZoneValid enforces this.
        /// </summary>
        public short timezone_hour;
        public short timezone_minute;

        public static readonly tagDBTIMESTAMPOFFSET Empty = new tagDBTIMESTAMPOFFSET();

        /// <summary>
        /// DateTimeOffset accepts offsets only from -14:00 to +14:00.
        /// </summary>
        private const int c_MaxOffsetHours = 14;

        public static tagDBTIMESTAMPOFFSET Create(DateTimeOffset value)
        {
            // DateTime gives the clock time in the value's own offset, not UTC, with Kind
            // Unspecified.
            DateTime local = value.DateTime;

            tagDBTIMESTAMPOFFSET x;
            x.year = (short)local.Year;
            x.month = (ushort)local.Month;
            x.day = (ushort)local.Day;
            x.hour = (ushort)local.Hour;
            x.minute = (ushort)local.Minute;
            x.second = (ushort)local.Second;
            x.fraction = tagDB_DateTimeUtils.TicksToFraction(local.Ticks);
            // Offset.Hours and Offset.Minutes carry the offset's sign. Example: -05:30 gives -5
            // and -30, which satisfies the same-sign rule.
            x.timezone_hour = (short)value.Offset.Hours;
            x.timezone_minute = (short)value.Offset.Minutes;
            return x;
        }

        /// <summary>
        /// A zero hour or minute may pair with either sign of the other. Example: 14 and 30 is
        /// rejected because 14:30 exceeds the 14-hour limit.
        /// </summary>
        private bool Helper__IsTimeZoneValid()
        {
            if (timezone_hour < -c_MaxOffsetHours || timezone_hour > c_MaxOffsetHours)
                return false;
            if (timezone_minute < -tagDB_DateTimeUtils.c_MaxMinuteOrSecond || timezone_minute > tagDB_DateTimeUtils.c_MaxMinuteOrSecond)
                return false;
            if ((timezone_hour > 0 && timezone_minute < 0) || (timezone_hour < 0 && timezone_minute > 0))
                return false;
            if ((timezone_hour == c_MaxOffsetHours || timezone_hour == -c_MaxOffsetHours) && timezone_minute != 0)
                return false;
            return true;
        }

        private TimeSpan Helper__GetOffset()
        {
            // Both parts are summed by the TimeSpan constructor. Example: -5 and -30 give -05:30,
            // while mixed signs 5 and -30 would give 04:30, which the validity check rules out.
            return new TimeSpan(timezone_hour, timezone_minute, 0);
        }

        public HResultCode ToDateTimeOffset_NoThrow(out DateTimeOffset result)
        {
            result = DateTimeOffset.MinValue;

            HResultCode hr = tagDB_DateTimeUtils.CheckDate(year, month, day);
            if (hr != HResultCode.S_OK)
                return hr;

            if (!tagDB_DateTimeUtils.IsTimeValid(hour, minute, second, fraction))
                return HResultCode.DB_E_CANTCONVERTVALUE;

            // The offset is validated before Helper__GetOffset builds a TimeSpan from it.
            if (!Helper__IsTimeZoneValid())
                return HResultCode.DB_E_CANTCONVERTVALUE;

            DateTime local = new DateTime(year, month, day, hour, minute, second).AddTicks(tagDB_DateTimeUtils.FractionToTicks(fraction));
            TimeSpan offset = Helper__GetOffset();

            // The UTC time must also lie within the range of DateTime.
            long utc_ticks = local.Ticks - offset.Ticks;
            // The DateTimeOffset constructor throws when local minus offset leaves DateTime's
            // range, so that case is turned into an error code here. Example: local MinValue with
            // offset +01:00 gives UTC one hour below MinValue.
            if (utc_ticks < DateTime.MinValue.Ticks || utc_ticks > DateTime.MaxValue.Ticks)
                return HResultCode.DB_E_DATAOVERFLOW;

            // local has Kind Unspecified, so the constructor accepts any valid offset.
            result = new DateTimeOffset(local, offset);
            return HResultCode.S_OK;
        }

        public DateTimeOffset ToDateTimeOffset()
        {
            DateTimeOffset result;
            HResultCode hr = ToDateTimeOffset_NoThrow(out result);
            if (hr == HResultCode.S_OK)
                return result;

            t_com_error err;

            // The checks are repeated in the same order as in ToDateTimeOffset_NoThrow to choose
            // the message.
            if (tagDB_DateTimeUtils.CheckDate(year, month, day) != HResultCode.S_OK)
            {
                err = new t_com_error(hr, com_err_src_id.oledb__tagDBTIMESTAMPOFFSET, com_err_msg_id.oledb__cant_cvt_tso_to_sys_datetimeoffset__bad_date_part__4);
                err.push(year).push(month).push(day).push(tagDB_DateTimeUtils.c_MaxYear).raise();
            }

            if (!tagDB_DateTimeUtils.IsTimeValid(hour, minute, second, fraction))
            {
                err = new t_com_error(hr, com_err_src_id.oledb__tagDBTIMESTAMPOFFSET, com_err_msg_id.oledb__cant_cvt_tso_to_sys_datetimeoffset__bad_time_part__5);
                err.push(hour).push(minute).push(second).push(fraction).push(tagDB_DateTimeUtils.c_MaxFraction).raise();
            }

            // When date and time both pass, this message is used. That covers a bad time zone and
            // also the UTC range case.
            err = new t_com_error(hr, com_err_src_id.oledb__tagDBTIMESTAMPOFFSET, com_err_msg_id.oledb__cant_cvt_tso_to_sys_datetimeoffset__bad_timezone_part__3);
            err.push(timezone_hour).push(timezone_minute).push(c_MaxOffsetHours).raise();
            return result;
        }
    }
}
