using Microsoft.Win32.TaskScheduler;
using System.Collections.Generic;

namespace galvotor.Common.Scheduling
{
    public partial class Scheduler
    {
        #region helper methods

        /// <summary>
        /// The application's task, looked up by its full path: it lives in the subfolder that
        /// _TaskName names below the prefix folder. Empty while the task does not exist; the
        /// callers check its name and arguments.
        /// </summary>
        private List<Task> _GetFilteredTasks()
        {
            Task task = TaskService.Instance.GetTask(_TaskName);
            return task == null ? new List<Task>() : new List<Task> { task };
        }

        #endregion
    }
}
