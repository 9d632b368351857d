/*
 * Reads schedule data from an account service and its account database for the schedule screens.
 * BuildScheduleModels keeps only schedules whose task type matches an offline task id. It fills in
 * each schedule's last and next run times from its execution rows and wraps each schedule in a
 * ScheduleModel. GetScheduleExecutions returns one schedule's executions from the past year.
 * GetOfflineTaskList supplies the task list, which is returned directly and also used as the
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.UI.Scheduling.Model;
using galvotor.Library.UI.WinForms.Mvc;
using IQToolkit;
using IQToolkit.Data;

internal static class ScheduleQueries
{
    #region Static methods

    internal static List<ScheduleModel> BuildScheduleModels(IAccountService service, string username, string password, string cultureInfo)
    {
        // Task ids drive the filter below: a schedule whose TaskType matches no offline task for
        // this culture is left out of the result.
        List<String> taskTypes = GetOfflineTaskList(service, cultureInfo).Select(t => t.Id).Distinct().ToList();
        List<OfflineSchedule> offlineSchedules = service.GetScheduleConfigsForAccountAndUser(service.AccountId, username, password)
                                                        .Where(s => taskTypes.Contains(s.TaskType))
                                                        .ToList();
        // The run-time lookups share this session; it is removed only after the loop has set both
        // times on every schedule.
        IDbEntityProvider historyDb = service.AccountDatabase.Session(Guid.NewGuid());
        IDbEntityProvider agentDb = service.AccountDatabase.Session(Guid.NewGuid());

        foreach (OfflineSchedule offlineSchedule in offlineSchedules)
        {
            offlineSchedule.LastRunDateTime = GetLastRunDateTime(historyDb, offlineSchedule);
            offlineSchedule.NextScheduledRunDateTime = GetNextRunDateTime(historyDb, offlineSchedule);
        }

        service.AccountDatabase.RemoveSession(historyDb);
        service.AccountDatabase.RemoveSession(agentDb);

        return offlineSchedules.Select(s => new ScheduleModel(s)).ToList();
    }

    internal static List<OfflineScheduleExecution> GetScheduleExecutions(IAccountService service, string id)
    {
        DateTime now = DateTime.Now;
        // The cutoff is local midnight of today's date one year back, converted to UTC; for
        // example, a call at 15:30 keeps executions that started at or after 00:00 local time on
        // the same calendar day a year earlier.
        DateTimeOffset minimumExecutionDateTime = now.Date.AddYears(-1).ToUniversalTime();
        IEntityTable<OfflineScheduleExecution> scheduleExecutions = service.AccountDatabase.Session().GetTable<OfflineScheduleExecution>();

        return scheduleExecutions.Where(execution => execution.ScheduleId == id &&
                                                     execution.StartExecutionDateTime >= minimumExecutionDateTime)
                                 .ToList();
    }
    
    internal static List<OfflineTask> GetOfflineTaskList(IAccountService service, string cultureInfo)
    {
        return service.GetOfflineTasks(cultureInfo).ToList();
    }

    /// <summary>
    /// Earliest planned time among this schedule's executions with status UpToBeExecutedAgain;
    /// FirstOrDefault yields the default DateTimeOffset when none match, and the return turns that
    /// into null.
    /// </summary>
    private static DateTimeOffset? GetNextRunDateTime(IDbEntityProvider db, OfflineSchedule offlineSchedule)
    {
        IEntityTable<OfflineScheduleExecution> executions = db.GetTable<OfflineScheduleExecution>();
        List<ScheduleExecutionStatusEnum> nextStates = new List<ScheduleExecutionStatusEnum> { ScheduleExecutionStatusEnum.UpToBeExecutedAgain };
        DateTimeOffset nextRun = executions.Where(execution => execution.ScheduleId == offlineSchedule.Id &&
                                                               nextStates.Contains(execution.ExecutionStatus))
                                           .Select(execution => execution.PlannedExecutionDateTime)
                                           .OrderBy(dateTime => dateTime)
                                           .FirstOrDefault();
        return nextRun != default(DateTimeOffset) ? nextRun : default(DateTimeOffset?);
    }

    /// <summary>
    /// Latest planned (not actual start) time among executions whose status is neither
    /// UpToBeExecutedAgain nor ExecutionUndone; no match, or a stored time equal to the default
    /// value, gives null.
    /// </summary>
    private static DateTimeOffset? GetLastRunDateTime(IDbEntityProvider db, OfflineSchedule offlineSchedule)
    {
        IEntityTable<OfflineScheduleExecution> executions = db.GetTable<OfflineScheduleExecution>();
        List<ScheduleExecutionStatusEnum> nextStates = new List<ScheduleExecutionStatusEnum> { ScheduleExecutionStatusEnum.UpToBeExecutedAgain,
                                                                                               ScheduleExecutionStatusEnum.ExecutionUndone };
        DateTimeOffset lastRun = executions.Where(execution => execution.ScheduleId == offlineSchedule.Id &&
                                                               !nextStates.Contains(execution.ExecutionStatus))
                                          .Select(execution => execution.PlannedExecutionDateTime)
                                          .OrderByDescending(dateTime => dateTime)
                                          .FirstOrDefault();
        return lastRun != default(DateTimeOffset) ? lastRun : default(DateTimeOffset?);
    }

    #endregion
}
