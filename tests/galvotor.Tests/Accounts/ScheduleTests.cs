/*
 * Tests schedule planning in the account service. The first test selects the account and saves a
 * schedule with three tasks and one daily trigger. It then follows the schedule through its first
 * planned run, the tasks due for that run, and the next run once the first is marked completed.
 * The second test needs no account selection. It passes in-memory executions planned late,
 * recently and in the future to the task selection and checks which tasks each one gets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.Accounts
{
    [Collection("Portal")]
    public class ScheduleTests
    {
        public ScheduleTests(PortalFixture portal)
        {
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        [Fact]
        public void AScheduleWithACronTriggerPlansItsRunsAndGivesTheTasksDue()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            IAccountService accountService = AccountServices.Get<IAccountService>();
            string accountId = AccountServices.AccountId;
            try
            {
                Assert.True(accountService.SelectAccount(accountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
                // Yesterday at local midnight is the reference: the schedule starts yesterday at
                // 08:00, so the first 09:00 trigger falls yesterday at 09:00.
                DateTimeOffset yesterday = new DateTimeOffset(DateTime.Today.AddDays(-1));
                // MaximumStartDelay is -1 here, and the run planned for yesterday still gets all
                // its enabled tasks below, however late in the day the test runs.
                var schedule = new OfflineSchedule { Name = "Daily at nine", AccountId = accountId.ToLowerInvariant(), UserId = authentication.UserId, ScheduleStartDateTime = yesterday.AddHours(8), MaximumStartDelay = -1 };
                // Tasks are added out of order and one is disabled, which shows that the due tasks
                // come back sorted by Sequence and without the disabled one.
                schedule.OfflineScheduledTasks = new List<OfflineScheduleTask>
                {
                    new OfflineScheduleTask { ScheduleId = schedule.Id, TaskId = "export", Sequence = 2 },
                    new OfflineScheduleTask { ScheduleId = schedule.Id, TaskId = "import", Sequence = 1 },
                    new OfflineScheduleTask { ScheduleId = schedule.Id, TaskId = "switched off", Sequence = 3, Enabled = false }
                };
                // minute hour day month day-of-week year
                schedule.OfflineScheduledTriggers = new List<OfflineScheduleTrigger> { new OfflineScheduleTrigger { ScheduleId = schedule.Id, Enabled = 1, CronStatement = "0 9 * * * *" } };

                accountService.SaveOfflineSchedules(new List<OfflineSchedule> { schedule });

                OfflineSchedule saved = Assert.Single(accountService.GetScheduleConfigsForAccountAndUser(accountId, authentication.UserId, Environment.UserName));
                OfflineScheduleExecution execution = accountService.GetNextScheduledExecutionForSchedule(saved);
                Assert.Equal(yesterday.AddHours(9), execution.PlannedExecutionDateTime);
                // Asking for the next execution leaves it stored, so the schedule then has exactly
                // that one execution.
                Assert.Equal(execution.Id, Assert.Single(accountService.GetAllScheduledExecutionsForSchedule(saved).ToList()).Id);
                Assert.Equal(new[] { "import", "export" }, accountService.DetermineTasksToExecuteForSchedule(saved, execution).Select(t => t.TaskId));

                // Once that run is done, the next one is the following day's.
                execution.ExecutionStatus = ScheduleExecutionStatusEnum.COMPLETED;
                accountService.UpdateScheduledExecution(execution);
                // The next execution after the completed one is planned one day later, at today's
                // 09:00, and the schedule then holds two executions.
                accountService.CreateAndPersistNextScheduledExecutionForSchedule(saved);
                OfflineScheduleExecution next = accountService.GetNextScheduledExecutionForSchedule(saved);
                Assert.Equal(yesterday.AddDays(1).AddHours(9), next.PlannedExecutionDateTime);
                Assert.Equal(2, accountService.GetAllScheduledExecutionsForSchedule(saved).Count());
            }
            finally
            {
                accountService.Dispose();
                Directory.Delete(accountPath, true);
            }
        }

        [Fact]
        public void ARunStartedLaterThanAllowedRunsOnlyTheTasksThatMustSucceedAndAFutureRunNone()
        {
            IAccountService accountService = AccountServices.Get<IAccountService>();
            // A limit of 1 falls between the two past delays used below: thirty minutes counts as
            // on time and three hours as too late.
            var schedule = new OfflineSchedule { MaximumStartDelay = 1 };
            schedule.OfflineScheduledTasks = new List<OfflineScheduleTask>
            {
                new OfflineScheduleTask { ScheduleId = schedule.Id, TaskId = "report", Sequence = 1 },
                new OfflineScheduleTask { ScheduleId = schedule.Id, TaskId = "backup", Sequence = 2, MustSucceed = true }
            };
            var late = new OfflineScheduleExecution { ScheduleId = schedule.Id, PlannedExecutionDateTime = DateTimeOffset.Now.AddHours(-3) };
            var onTime = new OfflineScheduleExecution { ScheduleId = schedule.Id, PlannedExecutionDateTime = DateTimeOffset.Now.AddMinutes(-30) };
            var future = new OfflineScheduleExecution { ScheduleId = schedule.Id, PlannedExecutionDateTime = DateTimeOffset.Now.AddHours(1) };

            // A late run keeps only the task marked MustSucceed.
            Assert.Equal(new[] { "backup" }, accountService.DetermineTasksToExecuteForSchedule(schedule, late).Select(t => t.TaskId));
            Assert.Equal(new[] { "report", "backup" }, accountService.DetermineTasksToExecuteForSchedule(schedule, onTime).Select(t => t.TaskId));
            // A run planned in the future has no tasks due yet.
            Assert.Empty(accountService.DetermineTasksToExecuteForSchedule(schedule, future));
        }
    }
}
