using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using galvotor.Common.Objects.Scheduling;
using galvotor.Library.ArgumentProcessor;
using galvotor.Common.Scheduling.Cron.galvotor.Common.Scheduling.CronFunctions;

namespace galvotor.Common.Scheduling
{
    public partial class Scheduler
    {
        private string _ApplicationToStart;
        private string _ApplicationName;
        private string _StartingArguments;
        private ApplicationStartObject _ApplicationStartObject;
        private string _Author;

        /// <summary>
        /// The arguments are derived once, here, from the start object. Every later match and
        /// registration compares against this string.
        /// </summary>
        public Scheduler(string applicationToStart, string applicationName, ApplicationStartObject applicationStartObject)
        {
            _Author = WindowsIdentity.GetCurrent().Name;
			
            ApplicationToStart = applicationToStart;
            ApplicationName = applicationName;
            _ApplicationStartObject = applicationStartObject;
			
            StartingArguments = ArgumentProcessor.ConvertObjectToArguments(_ApplicationStartObject);
        }

        /// <summary>
        /// Used both as the scheduler folder and inside the task name.
        /// </summary>
        public string _GalvotorPrefix {
            get
            {
                return @"galvoTor\";
            }
        }

        #region special_properties
        
        private string ApplicationToStart
        {
            get { return _ApplicationToStart; }
            set { _ApplicationToStart = value; }
        }

        private string ApplicationName
        {
            get { return _ApplicationName; }
            set { _ApplicationName = value; }
        }

        private string StartingArguments
        {
            get { return _StartingArguments; }
            set { _StartingArguments = value; }
        }
        /// <summary>
        /// The full path is the prefix followed by _Parameter, which contains the prefix again.
        /// Example: application "App" and account 7 give "galvoTor\galvotor from galvoTor\App_7".
        /// </summary>
        private string _TaskName
        {
            get
            {
                return Path.Combine(_GalvotorPrefix, _Parameter);
            }
        }
        private string _Parameter
        {
            get
            {
                return string.Format(@"galvotor from {0}\{1}_{2}", _GalvotorPrefix, ApplicationName, _ApplicationStartObject.AccountId, _ApplicationStartObject.UserId);
            }
        }
        /// <summary>
        /// Every access queries the scheduler again, so each method sees the current state rather
        /// than a cached list.
        /// </summary>
        private List<Task> _FilteredTasks
        {
            get
            {
                return _GetFilteredTasks();
            }
        }
        
        #endregion

        #region basic_task_handling

        /// <summary>
        /// Check if Task Task exist
        /// </summary>
        /// <returns>Returns true, if Task exist, otherwise false</returns>
        public bool TaskExists()
        {
            // A task counts only when its name equals _Parameter and at least one action has
            // exactly the same argument string. Arguments built from a different start object mean
            // no match.
            return (_FilteredTasks
                .Where(t => _CheckFileName(t))
                .Where(t => _CheckFileArguments(t)).Any());
        }

        /// <summary>
        /// Check if Task is enabled
        /// </summary>
        /// <returns>Returns true, if enabled flag is set, otherwise false</returns>
        public bool TaskEnabled()
        {
            // Returns false both when no task matches and when the matching task is disabled.
            Task task = _FilteredTasks
                .Where(t => _CheckTaskNameForEnabled(t))
                .Where(t => _CheckTaskArgumentsForEnabled(t)).FirstOrDefault();

            if (task != null && task.Enabled)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Enables Task
        /// </summary>
        public void EnableTask()
        {
            // Call only when a matching task exists. Otherwise FirstOrDefault gives null and the
            // assignment throws NullReferenceException.
            Task task = _FilteredTasks
                .Where(t => _CheckTaskNameForEnable(t))
                .Where(t => _CheckTaskArgumentsForEnable(t)).FirstOrDefault();

            task.Enabled = true;
        }

        /// <summary>
        /// Disables Task
        /// </summary>
        public void DisableTask()
        {
            // Same precondition as EnableTask: without a matching task this throws
            // NullReferenceException.
            Task task = _FilteredTasks
                .Where(t => _CheckTaskNameForDisable(t))
                .Where(t => _CheckTaskArgumentsForDisable(t)).FirstOrDefault();

            task.Enabled = false;
        }

        /// <summary>
        /// Removes task from task list.
        /// </summary>
        public void RemoveTask()
        {
            // After deleting the task, the folder is removed once it holds no tasks, so the last
            // removal also clears the folder.
            if (_FilteredTasks.Count() > 0)
            {
                TaskService.Instance.RootFolder.DeleteTask(_TaskName, true);

                TaskFolder folder = TaskService.Instance.GetFolder(Path.GetDirectoryName(_TaskName));

                if (folder.GetTasks(null).Count() == 0)
                    folder.Parent.DeleteFolder(folder.Name, true);
            }
        }

        /// <summary>
        /// The separators are verbatim strings, so they are stored as the literal characters
        /// backslash-r-backslash-n, not as line breaks.
        /// </summary>
        public string GetTaskDescriptionForCreation(string taskDescription)
        {
            string description = null;
			
            description += ApplicationToStart + @"\r\n";
            description += StartingArguments + @"\r\n";
            description +=  Path.GetDirectoryName(ApplicationToStart);
                  
            return description;
        }
        /// <summary>
        /// Creates Task
        /// </summary>
        /// <param name="taskDescription">Description of Task</param>
        /// <param name="debug">Task started as current user (true), or via cron user (false)</param>
        /// <param name="password">cron password</param>
        public void CreateTasks(string taskDescription, bool debug = false, string password = null, bool isHighPriority = false)
        {

            // The task is registered under _TaskName with CreateOrUpdate, so creating again for
            // the same name and account replaces the existing definition.
            var taskDefinition = TaskService.Instance.NewTask();
            
            taskDefinition.RegistrationInfo.Date = DateTime.UtcNow;
            taskDefinition.RegistrationInfo.Description = taskDescription;
            taskDefinition.RegistrationInfo.Author = _Author;
            taskDefinition.Settings.AllowDemandStart = true;
            taskDefinition.Settings.AllowHardTerminate = true;
            taskDefinition.Settings.Enabled = true;
            // A run that falls due while the previous one is still running is skipped.
            taskDefinition.Settings.MultipleInstances = TaskInstancesPolicy.IgnoreNew;
            // A failed run is restarted up to 10 times, 15 minutes apart.
            taskDefinition.Settings.RestartCount = 10;
            taskDefinition.Settings.RestartInterval = new TimeSpan(0, 15, 0);
            taskDefinition.Settings.StartWhenAvailable = true;
            taskDefinition.Settings.WakeToRun = false;
      
            if (isHighPriority)
                taskDefinition.Settings.Priority = ProcessPriorityClass.Normal;
            
            taskDefinition.Principal.UserId = WindowsIdentity.GetCurrent().Name;
            

            ///////////////
            /// see: https://github.com/dahall/taskscheduler/blob/master/TaskScheduler/Code/TriggersClasses.cs#L2595
            /// and: https://github.com/dahall/taskscheduler/blob/master/TaskScheduler/Code/TriggersClasses.cs#L2069
            /// and: https://github.com/dahall/taskscheduler
            ///////////////
            DailyTrigger dailyTrigger = taskDefinition.Triggers.Add(new DailyTrigger(1) { Repetition = { Interval = TimeSpan.FromMinutes(15) } });
            // Starting one minute ahead keeps the first trigger out of the past.
            dailyTrigger.StartBoundary = DateTime.UtcNow.AddMinutes(1);
			
            // Debug maps to 0, otherwise 1. Enum.Parse of a numeric string yields the
            // TaskLogonType member with that numeric value.
            int debugInt = -1;

            if (debug)
            {
                debugInt = 0;
            }
            else
            {
                debugInt = 1;
            }
            
            ///////////////
            /// see: https://github.com/dahall/taskscheduler/blob/master/TaskScheduler/Code/ActionClasses.cs#L489
            ///////////////
            taskDefinition.Actions.Add(new ExecAction(ApplicationToStart, StartingArguments, Path.GetDirectoryName(ApplicationToStart)));
            
            TaskService.Instance.RootFolder.RegisterTaskDefinition(
                _TaskName, 
                taskDefinition,
                TaskCreation.CreateOrUpdate,
                _Author,
                password,
                (TaskLogonType)Enum.Parse(typeof(TaskLogonType), debugInt.ToString()));
        }
        #endregion
 
        # region helper methods

        #region for_method_TaskExists

        /// <summary>
        /// Helper method for filtering methods of TaskExists
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool _CheckFileName(Task task)
        {
            return string.Equals(task.Path.TrimStart('\\'), _TaskName, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Helper method for filtering methods of TaskExists
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool _CheckFileArguments(Task task)
        {
            // Cast throws InvalidCastException if the task has any action that is not an
            // ExecAction.
            return task.Definition.Actions.Cast<ExecAction>().Where(a => _CheckArgumentsOfFile(a)).Any();
        }
        /// <summary>
        /// Helper method for filtering methods of TaskExists
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool _CheckArgumentsOfFile(ExecAction action)
        {
            return action.Arguments == StartingArguments;
        }
        #endregion
        #region for_method_TaskEnabled

        /// <summary>
        /// Helper method for filtering methods of TaskEnabled
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool _CheckTaskNameForEnabled(Task task)
        {
            return string.Equals(task.Path.TrimStart('\\'), _TaskName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Helper method for filtering methods of TaskEnabled
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool _CheckTaskArgumentsForEnabled(Task task)
        {
            return task.Definition.Actions.Cast<ExecAction>().Where(a => _CheckActionArgumentsForEnabled(a)).Any();
        }
        
        /// <summary>
        /// Helper method for filtering methods of TaskEnabled
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool _CheckActionArgumentsForEnabled(ExecAction action)
        {
            return action.Arguments == StartingArguments;
        }
        #endregion

        #region for_methods_EnableTask_and_DisableTask
        /// <summary>
        /// Helper method for filtering methods of EnableTask
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool _CheckTaskNameForEnable(Task task)
        {
            return string.Equals(task.Path.TrimStart('\\'), _TaskName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Helper method for filtering methods of EnableTask
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool _CheckTaskArgumentsForEnable(Task task)
        {
            return task.Definition.Actions.Cast<ExecAction>().Where(a => _CheckActionArgumentsForEnable(a)).Any();
        }
        
        /// <summary>
        /// Helper method for filtering methods of EnableTask
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool _CheckActionArgumentsForEnable(ExecAction action)
        {
            return action.Arguments == StartingArguments;
        }


        /// <summary>
        /// Helper method for filtering methods of DisableTask
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool _CheckTaskNameForDisable(Task task)
        {
            return string.Equals(task.Path.TrimStart('\\'), _TaskName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Helper method for filtering methods of DisableTask
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool _CheckTaskArgumentsForDisable(Task task)
        {
            return task.Definition.Actions.Cast<ExecAction>().Where(a => _CheckActionArgumentsForDisable(a)).Any();
        }
        
        /// <summary>
        /// Helper method for filtering methods of DisableTask
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool _CheckActionArgumentsForDisable(ExecAction action)
        {
            return action.Arguments == StartingArguments;
        }
        #endregion
        #endregion
    }
}
