/*
 * Maps a date evaluation method to an optional start date: none, the caller's fixed date, or
 * January 1st of the previous year.
 */
using System;
using galvotor.Plugins.Base.Enums;

namespace galvotor.Plugins.Base.Helpers
{
    public static class DateEvalualationMethodHelper
    {
        public static DateTime? Evaluate(DateEvaluationMethodEnum method, DateTime? fixedDate)
        {
            switch (method)
            {
                case DateEvaluationMethodEnum.None:
                    {
                        return null;
                    }
                case DateEvaluationMethodEnum.SinceFixedDate:
                    {
                        return fixedDate;
                    }
                case DateEvaluationMethodEnum.SincePreviousYearStartingJanuary1st:
                    {
                        // This uses the local date. If today falls in year Y, the result is
                        // January 1 of Y−1 at midnight, with Kind Unspecified.
                        return new DateTime(DateTime.Today.Year - 1, 1, 1);
                    }
                // Any unlisted enum value falls back to the fixed date, which may be null.
                default:
                    {
                        return fixedDate;
                    }
            }
        }
    }
}
