using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Scheduling.Cron.galvotor.Common.Scheduling.CronFunctions;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Orm.Interfaces;
using galvotor.Storage;

namespace galvotor.Common.ServiceLayer
{
    public partial class AccountService : BaseService, IIoC, IAccountService, IDisposable, ISettingsLockService
    {
        #region IAccountService members

        public string UrlLicense
        {
            get { return _ServiceContext.SystemClient.GetUrlLicense(); }
        }

        public string UrlPrivacyPolicy
        {
            get { return _ServiceContext.SystemClient.GetUrlPrivacyPolicy(); }
        }

        public IEnumerable<OfflineTask> GetOfflineTasks(string contractId)
        {
            return storage.Session().GetTable<OfflineTask>().Where(t => t.ContractId == contractId && t.IsDeleted == false).ToList();
        }

        #endregion

        #region Synchronization

        /// <summary>
        /// Newest server time stamp of the local rows of a table, or null when it holds none: the
        /// portal sends the rows changed after it.
        /// </summary>
        private DateTimeOffset? GetLastChangeDate<T>() where T : IOfflineBaseSynchronizedTable
        {
            List<T> rows = storage.Session().GetTable<T>().ToList();
            if (rows.Count == 0)
            {
                return null;
            }
            return rows.Max(r => r.ServerTimeStamp);
        }

        /// <summary>
        /// A table that the program also writes offline is asked for in full (null), so a local
        /// change never hides the portal's row; any other from its last change date.
        /// </summary>
        private DateTimeOffset? HasOfflineWrite<T>() where T : IOfflineBaseSynchronizedTable
        {
            if (typeof(IOfflineBaseChangeableSynchronizedTable).IsAssignableFrom(typeof(T)))
            {
                return null;
            }
            return GetLastChangeDate<T>();
        }

        /// <summary>
        /// Stores the rows the portal sent (deleted ones keep their IsDeleted flag). With
        /// replaceAll the rows are the whole table, so local rows not among them are removed.
        /// </summary>
        private bool SynchOfflineTable<T>(List<T> rows, bool replaceAll) where T : IOfflineBaseSynchronizedTable
        {
            if (replaceAll)
            {
                HashSet<string> sentIds = new HashSet<string>(rows.Select(r => r.Id));
                storage.Session().DeleteEntities(storage.Session().GetTable<T>().ToList().Where(r => !sentIds.Contains(r.Id)).ToList());
            }

            foreach (T row in rows)
            {
                storage.Session().GetTable<T>().InsertOrUpdate(row);
            }
            return true;
        }

        #endregion

        #region Schedules

        public IQueryable<OfflineScheduleExecution> GetAllScheduledExecutionsForSchedule(OfflineSchedule schedule)
        {
            return storage.Session().GetTable<OfflineScheduleExecution>().Where(e => e.ScheduleId == schedule.Id && e.IsDeleted == false);
        }

        /// <summary>
        /// The pending execution of the schedule (the earliest, if several); without one a new,
        /// not yet stored execution at the next time the triggers give, counted from the latest
        /// execution or else from the schedule's start. A time that would already be too late to
        /// start (MaximumStartDelay) is skipped. Null when the schedule has no further run.
        /// </summary>
        public OfflineScheduleExecution GetNextScheduledExecutionForSchedule(OfflineSchedule offlineSchedule)
        {
            List<OfflineScheduleExecution> executions = GetAllScheduledExecutionsForSchedule(offlineSchedule).ToList();
            OfflineScheduleExecution pending = executions.Where(e => e.ExecutionStatus == ScheduleExecutionStatusEnum.UpToBeExecutedAgain)
                .OrderBy(e => e.PlannedExecutionDateTime).FirstOrDefault();
            if (pending != null)
            {
                return pending;
            }

            if (offlineSchedule.MaxTotalScheduleExecutionCount > 0 &&
                executions.Count(e => e.ExecutionStatus != ScheduleExecutionStatusEnum.ExecutionUndone) >= offlineSchedule.MaxTotalScheduleExecutionCount)
            {
                return null;
            }

            DateTimeOffset after = offlineSchedule.ScheduleStartDateTime == default(DateTimeOffset) ? DateTimeOffset.Now : offlineSchedule.ScheduleStartDateTime.AddMinutes(-1);
            if (executions.Any())
            {
                after = executions.Max(e => e.PlannedExecutionDateTime);
            }
            if (offlineSchedule.MaximumStartDelay >= 0 && DateTimeOffset.Now.AddHours(-offlineSchedule.MaximumStartDelay).AddMinutes(-1) > after)
            {
                after = DateTimeOffset.Now.AddHours(-offlineSchedule.MaximumStartDelay).AddMinutes(-1);
            }

            DateTimeOffset? next = GetActiveTriggers(offlineSchedule)
                .Select(t => GetNextTriggerTime(t, after))
                .Where(t => t.HasValue)
                .Min();
            if (!next.HasValue || (offlineSchedule.ScheduleExpiryDateTime.HasValue && next.Value > offlineSchedule.ScheduleExpiryDateTime.Value))
            {
                return null;
            }

            return new OfflineScheduleExecution
            {
                ScheduleId = offlineSchedule.Id,
                PlannedExecutionDateTime = next.Value,
                ExecutionStatus = ScheduleExecutionStatusEnum.UpToBeExecutedAgain,
                LocalTimeStamp = DateTime.UtcNow
            };
        }

        /// <summary>
        /// The enabled tasks of the schedule in their sequence, once the pending execution's time
        /// has come; started later than MaximumStartDelay allows, only the tasks that must
        /// succeed. Empty for an execution that is not pending or not yet due.
        /// </summary>
        public List<OfflineScheduleTask> DetermineTasksToExecuteForSchedule(OfflineSchedule _scheduleConfig, OfflineScheduleExecution _scheduledExecution)
        {
            if (_scheduledExecution == null || _scheduledExecution.ExecutionStatus != ScheduleExecutionStatusEnum.UpToBeExecutedAgain ||
                _scheduledExecution.PlannedExecutionDateTime > DateTimeOffset.Now)
            {
                return new List<OfflineScheduleTask>();
            }

            IEnumerable<OfflineScheduleTask> tasks = GetEnabledTasks(_scheduleConfig);
            if (IsStartedLate(_scheduleConfig, _scheduledExecution))
            {
                tasks = tasks.Where(t => t.MustSucceed);
            }
            return tasks.OrderBy(t => t.Sequence).ToList();
        }

        public void InvalidateExistingExecutionForScheduledExecution(OfflineScheduleExecution _scheduledExecution)
        {
            _scheduledExecution.ExecutionStatus = ScheduleExecutionStatusEnum.ExecutionUndone;
            UpdateScheduledExecution(_scheduledExecution);
        }

        public void UpdateScheduledExecution(OfflineScheduleExecution scheduleExecution)
        {
            scheduleExecution.LocalTimeStamp = DateTime.UtcNow;
            storage.Session().GetTable<OfflineScheduleExecution>().InsertOrUpdate(scheduleExecution);
        }

        /// <summary>
        /// A pending execution no longer stands when the schedule no longer validates, when no
        /// trigger gives its time any more (the triggers were changed), or when it was missed: too
        /// late to start and no task must succeed.
        /// </summary>
        private void CleanUpInvalidScheduleExecutions(OfflineSchedule schedule)
        {
            List<OfflineScheduleExecution> pendingExecutions = GetAllScheduledExecutionsForSchedule(schedule).ToList()
                .Where(e => e.ExecutionStatus == ScheduleExecutionStatusEnum.UpToBeExecutedAgain).ToList();
            foreach (OfflineScheduleExecution execution in pendingExecutions)
            {
                bool stillPlanned = Validate(schedule) &&
                    GetActiveTriggers(schedule).Any(t => GetNextTriggerTime(t, execution.PlannedExecutionDateTime.AddMinutes(-1)) == execution.PlannedExecutionDateTime);
                bool missed = IsStartedLate(schedule, execution) && !GetEnabledTasks(schedule).Any(t => t.MustSucceed);
                if (!stillPlanned || missed)
                {
                    InvalidateExistingExecutionForScheduledExecution(execution);
                }
            }
        }

        /// <summary>
        /// A schedule runs while it is neither deleted, disabled, cancelled nor complete and has an
        /// enabled trigger with a cron statement.
        /// </summary>
        private bool Validate(OfflineSchedule schedule)
        {
            return schedule != null && !schedule.IsDeleted && !schedule.IsDisabled &&
                schedule.OfflineScheduleStatus != OfflineScheduleStatusEnum.Complete &&
                schedule.OfflineScheduleStatus != OfflineScheduleStatusEnum.Cancelled &&
                GetActiveTriggers(schedule).Any();
        }

        private static bool IsStartedLate(OfflineSchedule schedule, OfflineScheduleExecution execution)
        {
            return schedule.MaximumStartDelay >= 0 && DateTimeOffset.Now > execution.PlannedExecutionDateTime.AddHours(schedule.MaximumStartDelay);
        }

        private IEnumerable<OfflineScheduleTrigger> GetActiveTriggers(OfflineSchedule schedule)
        {
            List<OfflineScheduleTrigger> triggers = schedule.OfflineScheduledTriggers ??
                storage.Session().GetTable<OfflineScheduleTrigger>().Where(t => t.ScheduleId == schedule.Id).ToList();
            return triggers.Where(t => !t.IsDeleted && t.Enabled == 1 && t.IsValid).ToList();
        }

        private IEnumerable<OfflineScheduleTask> GetEnabledTasks(OfflineSchedule schedule)
        {
            List<OfflineScheduleTask> tasks = schedule.OfflineScheduledTasks ??
                storage.Session().GetTable<OfflineScheduleTask>().Where(t => t.ScheduleId == schedule.Id).ToList();
            return tasks.Where(t => !t.IsDeleted && t.Enabled).ToList();
        }

        /// <summary>
        /// The first time after the given one that the trigger's cron statement (read in local
        /// time) gives within the trigger's start and, when it expires, end; null for none.
        /// </summary>
        private static DateTimeOffset? GetNextTriggerTime(OfflineScheduleTrigger trigger, DateTimeOffset after)
        {
            if (trigger.StartBoundryDateTime > after)
            {
                after = trigger.StartBoundryDateTime.AddMinutes(-1);
            }

            DateTime next;
            if (!CronSchedule.Parse(trigger.CronStatement).GetNext(after.LocalDateTime, out next))
            {
                return null;
            }

            DateTimeOffset result = new DateTimeOffset(DateTime.SpecifyKind(next, DateTimeKind.Local));
            if (trigger.ExpireEnable == 1 && result > trigger.EndBoundryDateTime)
            {
                return null;
            }
            return result;
        }

        #endregion
    }
}
