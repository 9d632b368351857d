/*
 * Pins the behaviour of CronSchedule with six fields, which these tests use as minute, hour, day
 * of month, month, day of week and year. GetNext returns the first match after a moment through an
 * out value, and GetAll returns the matches in a range in order. The cases cover rolling over into
 * the next day and year, lists of hours and weekdays, months lacking the requested day, a list
 * written in descending order, a later year, and a range end that falls between matches.
 */
using System;
using galvotor.Common.Scheduling.Cron.galvotor.Common.Scheduling.CronFunctions;
using Xunit;

namespace galvotor.Tests.Scheduling
{
    public class CronScheduleTests
    {
        [Fact]
        public void NextOccurrenceRollsOverToTheNextDay()
        {
            var schedule = CronSchedule.Parse("30 14 * * * *");

            // At 15:00 the day's 14:30 has passed, so the match moves to 14:30 the next day, which
            // is also in the next year. ToString gives the expression back as it was parsed.
            Assert.True(schedule.GetNext(new DateTime(2026, 12, 31, 15, 0, 0), out var next));
            Assert.Equal(new DateTime(2027, 1, 1, 14, 30, 0), next);
            Assert.Equal("30 14 * * * *", schedule.ToString());
        }

        [Fact]
        public void DayOfWeekAndListsRestrictTheOccurrences()
        {
            // Mondays and Wednesdays at 09:00 and 17:00; 2026-12-13 is a Sunday.
            var schedule = CronSchedule.Parse("0 9,17 * * 1,3 *");

            // The range runs from Sunday midnight to Thursday midnight, so only Monday and
            // Wednesday match, each with both hours, sorted by time.
            var all = schedule.GetAll(new DateTime(2026, 12, 13, 0, 0, 0), new DateTime(2026, 12, 17, 0, 0, 0));

            Assert.Equal(new[]
            {
                new DateTime(2026, 12, 14, 9, 0, 0), new DateTime(2026, 12, 14, 17, 0, 0),
                new DateTime(2026, 12, 16, 9, 0, 0), new DateTime(2026, 12, 16, 17, 0, 0),
            }, all);
        }

        [Fact]
        public void AMonthWithoutTheDayIsSkipped()
        {
            var schedule = CronSchedule.Parse("0 0 31 * * *");

            // From noon on the 31st of March, April has no 31st, so the next midnight on a 31st
            // falls in May.
            Assert.True(schedule.GetNext(new DateTime(2027, 3, 31, 12, 0, 0), out var next));
            Assert.Equal(new DateTime(2027, 5, 31, 0, 0, 0), next);
        }

        [Fact]
        public void AListWrittenInDescendingOrderGivesTheEarliestTime()
        {
            var schedule = CronSchedule.Parse("0 17,9 * * * *");

            // At 08:00 the listed hour 9 still lies ahead, so the result is 09:00 even though 17
            // is written first. List order does not decide the result.
            Assert.True(schedule.GetNext(new DateTime(2027, 3, 1, 8, 0, 0), out var next));
            Assert.Equal(new DateTime(2027, 3, 1, 9, 0, 0), next);
        }

        [Fact]
        public void AScheduleOfALaterYearStartsAtTheFirstMatchOfThatYear()
        {
            var schedule = CronSchedule.Parse("0 9 * * * 2028");

            // Every day before the year in the sixth field is skipped, so the first match is 09:00
            // on that year's first day.
            Assert.True(schedule.GetNext(new DateTime(2026, 12, 13, 12, 0, 0), out var next));
            Assert.Equal(new DateTime(2028, 1, 1, 9, 0, 0), next);
        }

        [Fact]
        public void ARejectedDayOfWeekNearTheEndAddsNothingPastTheEnd()
        {
            // Mondays at 09:00; 2026-12-13 is a Sunday and 2026-12-15 a Tuesday.
            var schedule = CronSchedule.Parse("0 9 * * 1 *");

            // The end is the midnight after the Tuesday. Checking the rejected Tuesday must not
            // add a time past the end, so only Monday's 09:00 remains.
            var all = schedule.GetAll(new DateTime(2026, 12, 13, 0, 0, 0), new DateTime(2026, 12, 16, 0, 0, 0));

            Assert.Equal(new[] { new DateTime(2026, 12, 14, 9, 0, 0) }, all);
        }

        /// <summary>
        /// Five fields are too few, and 61 lies outside the range of a minute. Either case must
        /// make Parse throw.
        /// </summary>
        [Theory]
        [InlineData("0 12 * * *")]
        [InlineData("61 12 * * * *")]
        public void InvalidExpressionsAreRefused(string expression)
        {
            Assert.ThrowsAny<Exception>(() => CronSchedule.Parse(expression));
        }
    }
}
