using Microsoft.Win32.TaskScheduler;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Common.Scheduling
{
    public partial class Scheduler
    {
        #region helper methods

        /// <summary>
        /// The tasks of the program's scheduler folder (_GalvotorPrefix); empty while that folder
        /// does not exist. The callers pick this application's task by name and arguments.
        /// </summary>
        private List<Task> _GetFilteredTasks()
        {
            TaskFolder folder = TaskService.Instance.RootFolder.SubFolders
                .FirstOrDefault(f => f.Name == _GalvotorPrefix.TrimEnd('\\'));

            if (folder == null)
            {
                return new List<Task>();
            }

            return folder.GetTasks(null).ToList();
        }

        #endregion
    }
}
