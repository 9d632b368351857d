/*
 * Plain settings read by TaskQueueRunnerBase and its subclasses. The two limits bound how many
 * tasks run at once and how long TaskQueueRunnerRunImmediately.AddTask waits for queue room. The
 * flags decide whether evaluation starts when work is added, whether a failure empties the queue,
 * and whether results are kept for RunAll.
 */
namespace galvotor.Library.Tasks
{
    public class TaskQueueRunnerSettings
    {
        private bool immediately = false;
        private bool stopOnException = false;
        private bool doNotCacheResults = false;

        /// <summary>
        /// Compared with the running count in Evaluate, so a value of 0 or less lets no task start.
        /// </summary>
        private int maxThreads = 20;

        private int maxQueueItems = 1000;
        public bool StartImmediately
        {
            get
            {
                return immediately;
            }
            set
            {
                immediately = value;
            }
        }
        public int MaxThreads
        {
            get
            {
                return maxThreads;
            }
            set
            {
                maxThreads = value;
            }
        }
        public bool StopOnException
        {
            get
            {
                return stopOnException;
            }
            set
            {
                stopOnException = value;
            }
        }

        public bool DoNotCacheResults
        {
            get
            {
                return doNotCacheResults;
            }
            set
            {
                doNotCacheResults = value;
            }
        }

        public int MaxQueueItems
        {
            get => maxQueueItems;
            set => maxQueueItems = value;
        }
    }


}
