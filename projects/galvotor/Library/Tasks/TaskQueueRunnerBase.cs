namespace galvotor.Library.Tasks
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Runs queued Task&lt;T&gt; items with at most Settings.MaxThreads running at once, optionally
    /// collecting results and stopping on the first failure.
    /// </summary>
    public abstract class TaskQueueRunnerBase<T>
    {
        public TaskQueueRunnerBase(TaskQueueRunnerSettings settings)
        {
            this.Settings = settings;
        }

        #region Fields

        internal int RunningThreadNumber;

        internal bool IsEvaluationRunning;
        internal bool StopAll;
        internal TaskQueueRunnerSettings Settings;
        internal ConcurrentQueue<TaskQueueRunnerBaseData<T>> Queue = new ConcurrentQueue<TaskQueueRunnerBaseData<T>>();
        readonly bool Immediately;
        private static readonly MethodInfo EvaluateMethodInfo;
        #endregion

        #region Methods

        #region Private&Internal Methods

        internal virtual bool RunsImmediately() => Immediately;
        static TaskQueueRunnerBase()
        {
            if (EvaluateMethodInfo is null)
            {
                // Resolved once per closed generic type; Evaluate re-enters itself through this
                // after each finished task to pick up the next queued item.
                EvaluateMethodInfo = typeof(TaskQueueRunnerBase<T>).GetMethod("Evaluate", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { }, null);
            }
        }

        internal async Task Evaluate()
        {

            // Nothing starts until StartImmediately, RunsImmediately() or an earlier start sets
            // IsEvaluationRunning; after that every call keeps draining until a call finds the
            // queue empty and clears it, so RunAll can end.
            if (this.Queue.Count > 0 && (this.Settings.StartImmediately || this.IsEvaluationRunning || this.RunsImmediately()))
            {
                this.IsEvaluationRunning = true;
                // When the cap is reached this call leaves the item queued; a later Evaluate,
                // started by AddTask, by a finishing task or by a call giving its slot back, picks
                // it up. The slot is taken by a compare-exchange before the dequeue, so calls
                // running at once cannot pass the cap together.
                int Running;
                while ((Running = RunningThreadNumber) < this.Settings.MaxThreads && Interlocked.CompareExchange(ref RunningThreadNumber, Running + 1, Running) != Running)
                {
                }
                if (Running < this.Settings.MaxThreads)
                {
                    TaskQueueRunnerBaseData<T> Data = null;

                    this.Queue.TryDequeue(out Data);
                    // After a stop the dequeued item is dropped instead of run.
                    if (this.StopAll)
                    {
                        Data = null;
                    }
                    if (Data != null)
                    {
                        Exception Ex = null;

                        T Result = default;

                        try
                        {
                            // The task is expected to be cold; Start is called here and any
                            // exception, including from Start, is captured rather than thrown.
                            Data.Task.Start();
                            Result = await Data.Task;
                        }
                        catch (Exception Exception)
                        {
                            Ex = Exception;

                        }
                        // A failure is also recorded, with Result left at default(T) and Exception
                        // set.
                        if (!Settings.DoNotCacheResults)
                        {
                            lock (this.Results)
                            {
                                this.Results.Add(new TaskQueueRunnerResult<T>
                                {
                                    Result = Result,
                                    Exception = Ex
                                });
                            }
                        }
                        if (Data.CallBack != null)
                        {
                            // A callback that throws counts as the item's failure, so the slot is
                            // still given back and the queue goes on (or stops on exception).
                            try
                            {
                                Data.CallBack(Result, Ex);
                            }
                            catch (Exception CallBackException)
                            {
                                Ex = Ex ?? CallBackException;
                            }
                        }

                        Interlocked.Decrement(ref RunningThreadNumber);
                        // On failure with StopOnException, the rest of the queue is discarded and
                        // StopAll also makes AddTask ignore new work.
                        if (Ex != null && Settings.StopOnException)
                        {
                            StopAll = true;
                            while (Queue.Count > 0)
                            {
                                Queue.TryDequeue(out Data);
                            }
                        }

                        // Recursion keeps the chain going: each finished task pulls the next item
                        // until the queue is empty.
                        await ((Task)EvaluateMethodInfo.Invoke(this, new object[] { }));

                        Ex = null;
                        Result = default;
                    }
                    else
                    {
                        // Nothing to run: the slot is given back and, unless stopped, the queue is
                        // looked at again, since a call that found the slot taken may have left an
                        // item in it.
                        Interlocked.Decrement(ref RunningThreadNumber);
                        if (!this.StopAll)
                        {
                            await ((Task)EvaluateMethodInfo.Invoke(this, new object[] { }));
                        }
                    }
                    Data = null;
                }

            }
            else if (this.Queue.Count == 0)
            {
                this.IsEvaluationRunning = false;
            }
        }

        #endregion

        #region Public Methods
        public List<TaskQueueRunnerResult<T>> RunAll()
        {
            var Ret = new List<TaskQueueRunnerResult<T>>();
            foreach (var R in this.RunAllEnumerable())
            {
                Ret.Add(R);
            }
            return Ret;
        }


        public void RunAllWithoutResults()
        {
            foreach (var R in this.RunAllEnumerable())
            {

            }
        }
        public IEnumerable<TaskQueueRunnerResult<T>> RunAllEnumerable()
        {
            // A queue that was not started when its tasks were added (TaskQueueRunnerPostPoned) is
            // started here, with up to MaxThreads evaluations at once.
            if (this.Queue.Count > 0 && !this.IsEvaluationRunning)
            {
                this.IsEvaluationRunning = true;
                for (var i = 0; i < this.Settings.MaxThreads; ++i)
                {
                    Task.Run(() => this.Evaluate());
                }
            }

            // Polls every 10 ms and yields results as they arrive while work is queued, running or
            // under evaluation; result order is not guaranteed since results come from a
            // ConcurrentBag.
            while (this.IsEvaluationRunning || Queue.Count > 0 || this.RunningThreadNumber > 0)
            {
                Thread.Sleep(10);

                while (this.Results.TryTake(out TaskQueueRunnerResult<T> Result))
                {
                    yield return Result;
                }
            }

            // Results added between the last poll and the loop's end are taken too.
            while (this.Results.TryTake(out TaskQueueRunnerResult<T> Result))
            {
                yield return Result;
            }
        }

        readonly ConcurrentBag<TaskQueueRunnerResult<T>> Results = new ConcurrentBag<TaskQueueRunnerResult<T>>();
        #endregion

        #endregion
    }

    /// <summary>
    /// Queues tasks without starting them unless settings say StartImmediately; RunsImmediately()
    /// returns the field's default of false.
    /// </summary>
    public class TaskQueueRunnerPostPoned<T> : TaskQueueRunnerBase<T>
    {
        public TaskQueueRunnerPostPoned(TaskQueueRunnerSettings settings) : base(settings)
        {
        }

        private readonly bool immediately;

        internal override bool RunsImmediately() => this.immediately;

        public void AddTask(Task<T> task, Action<T, Exception> callBack = null)
        {
            if (!this.StopAll)
            {
                this.Queue.Enqueue(new TaskQueueRunnerBaseData<T>
                {
                    Task = task,
                    CallBack = callBack
                });
                // Each added task starts one Evaluate on the thread pool, so up to MaxThreads
                // items can be started in parallel.
                Task.Run(AddTaskAsync);
            }

        }

        private Task AddTaskAsync()
        {
            return this.Evaluate();
        }
    }

    public class TaskQueueRunnerResult<T>
    {
        public T Result { get; set; }

        public Exception Exception { get; set; }
    }

    /// <summary>
    /// Starts work as soon as tasks are added, and throttles the producer when the queue is full.
    /// </summary>
    public class TaskQueueRunnerRunImmediately<T> : TaskQueueRunnerBase<T>
    {
        private readonly bool immediately = true;
        public TaskQueueRunnerRunImmediately(TaskQueueRunnerSettings settings) : base(settings)
        {
        }

        internal override bool RunsImmediately() => this.immediately;

        public void AddTask(Task<T> task, Action<T, Exception> callBack = null)
        {
            if (!this.StopAll)
            {
                var data = new TaskQueueRunnerBaseData<T>
                {
                    Task = task,
                    CallBack = callBack
                };

                // Blocks the caller, polling every 10 ms, while the queue holds MaxQueueItems or
                // more.
                while (this.Queue.Count >= this.Settings.MaxQueueItems)
                {
                    //Pause.
                    GC.Collect();
                    Thread.Sleep(10);
                }
                this.Queue.Enqueue(data);
                Task.Run(AddTaskAsync);
            }
        }

        private Task AddTaskAsync()
        {
            return this.Evaluate();
        }
    }
}
