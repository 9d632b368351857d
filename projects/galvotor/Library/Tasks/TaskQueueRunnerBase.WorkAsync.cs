using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace galvotor.Library.Tasks
{
    public abstract partial class TaskQueueRunnerBase<T>
    {
        /// <summary>
        /// Helps to run a queue of tasks with a number of workers.
        /// The workers are started, and results are returned as they are done, which means they may be unordered.
        /// Since processed tasks may not be done in an order, results have to be identified in a discreet
        /// way.
        /// </summary>
        public IEnumerable<TaskQueueRunnerResult<T>> WorkAsync()
        {
            this._runInternalWorkers = true;

            // start workers
            for (var i = 0; i < this._options.MaxThreads; ++i)
                GetWorkerMethod().Invoke(this, new object[0]);

            TaskQueueRunnerResult<T> result = null;
            // Work is pending while items are still queued or a worker counter is above zero;
            // Interlocked.Add with zero reads that counter atomically.
            while (this._queue.Count > 0 || Interlocked.Add(ref this._queued, 0) > 0)
            {
                var workdone = false;

                while(_done.TryTake(out result))
                {
                    workdone = true;
                    yield return result;
                }

                // It sleeps only when nothing was collected, to avoid busy polling.
                if (workdone == false)
                    Thread.Sleep(100);
            }

            // This final drain picks up results that were added after the last check.
            while (_done.TryTake(out result))
                yield return result;
        }
    }
}
