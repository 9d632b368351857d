/*
 * Holds one queued, not-yet-started Task<T> and the optional callback that receives its result or
 * exception.
 */
namespace galvotor.Library.Tasks
{
    using System;
    using System.Threading.Tasks;

    internal sealed class TaskQueueRunnerBaseData<T>
    {
        internal Task<T> Task { get; set; }

        internal Action<T, Exception> CallBack { get; set; }
    }
}
