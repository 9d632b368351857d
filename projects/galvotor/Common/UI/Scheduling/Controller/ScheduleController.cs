using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.UI.Scheduling.Model;
using galvotor.Library.UI.WinForms.Mvc;

namespace galvotor.Common.UI.Scheduling.Controller
{
    /// <summary>
    /// Reads and saves the schedules of the account selected in the account service, for the
    /// user and Windows user given here.
    /// </summary>
    public class ScheduleController : IController
    {
        private readonly IAccountService _accountService;
        private readonly string _userName;
        private readonly string _windowsUserName;
        private readonly string _cultureInfo;

        public ScheduleController(IAccountService accountService, string userName, string windowsUserName, string cultureInfo)
        {
            _accountService = accountService;
            _userName = userName;
            _windowsUserName = windowsUserName;
            _cultureInfo = cultureInfo;
        }

        /// <summary>
        /// The stored schedules of the account with their last and next run times.
        /// </summary>
        public List<ScheduleModel> GetScheduleModels()
        {
            return ScheduleQueries.BuildScheduleModels(_accountService, _userName, _windowsUserName, _cultureInfo);
        }

        public List<OfflineTask> GetAvailableTasks()
        {
            return ScheduleQueries.GetOfflineTaskList(_accountService, _cultureInfo);
        }

        /// <summary>
        /// The executions of the schedule in the last year.
        /// </summary>
        public List<OfflineScheduleExecution> GetScheduleExecutionHistory(string scheduleId)
        {
            return ScheduleQueries.GetScheduleExecutions(_accountService, scheduleId);
        }

        /// <summary>
        /// Stores the schedules with their tasks and triggers; the account service plans the next
        /// execution of each. A schedule without an account is stored for the selected account.
        /// </summary>
        public void SaveSchedules(IEnumerable<ScheduleModel> scheduleModels)
        {
            var schedules = scheduleModels.Select(m => m.OfflineSchedule).ToList();
            foreach (var schedule in schedules.Where(s => string.IsNullOrEmpty(s.AccountId)))
            {
                schedule.AccountId = _accountService.AccountId?.ToLowerInvariant();
            }

            _accountService.SaveOfflineSchedules(schedules);
        }
    }
}
