/*
 * Adapts a ScheduleController to IScheduleExecutionHistoryProvider, so code that asks this
 * interface for a schedule's history gets the controller's last-year executions.
 */
using System.Collections.Generic;
using galvotor.Common.Objects.Account;
using galvotor.Common.UI.Scheduling;
using galvotor.Common.UI.Scheduling.Controller;

internal sealed class ScheduleHistoryProvider : IScheduleExecutionHistoryProvider
{
    #region Private members

    private readonly ScheduleController _scheduleController;

    #endregion

    public ScheduleHistoryProvider(ScheduleController scheduleController)
    {
        _scheduleController = scheduleController;
    }

    #region IScheduleExecutionHistoryProvider Members

    /// <summary>
    /// Passes the id through unchanged; the controller forwards it to
    /// ScheduleQueries.GetScheduleExecutions.
    /// </summary>
    public List<OfflineScheduleExecution> GetHistory(string scheduleId)
    {
        return _scheduleController.GetScheduleExecutionHistory(scheduleId);
    }

    #endregion
}
