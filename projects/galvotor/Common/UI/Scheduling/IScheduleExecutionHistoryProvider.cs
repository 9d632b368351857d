using System.Collections.Generic;
using galvotor.Common.Objects.Account;

namespace galvotor.Common.UI.Scheduling
{
    /// <summary>
    /// Gives the recorded executions of a schedule for the history views.
    /// </summary>
    public interface IScheduleExecutionHistoryProvider
    {
        List<OfflineScheduleExecution> GetHistory(string scheduleId);
    }
}
