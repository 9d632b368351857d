using System.Collections.Generic;
using System.Linq;

namespace galvotor.Common.Objects.Scheduling
{
    /// <summary>
    /// The outcome of one run of a schedule, stored as JSON on its execution and written into the
    /// schedule report: an error that stopped the run and the tasks that were executed.
    /// </summary>
    public class ScheduleExecutionResult
    {
        public ScheduleExecutionResult()
        {
            ExecutedTasks = new List<ScheduleTaskResult>();
        }

        /// <summary>
        /// The message of the error that stopped the run; empty when it ran through.
        /// </summary>
        public string ErrorMessage { get; set; }

        public List<ScheduleTaskResult> ExecutedTasks { get; set; }

        /// <summary>
        /// True when no error stopped the run and no executed task reported an error.
        /// </summary>
        public bool IsSuccessful()
        {
            return string.IsNullOrEmpty(ErrorMessage)
                && ExecutedTasks.All(t => t.Result == null || t.Result.IsSuccessful);
        }
    }
}
