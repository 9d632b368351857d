namespace galvotor.Library.TaskQueue
{
    using System;

    /// <summary>
    /// Carries the task that was taken from the queue.
    /// </summary>
    public class QueuedTaskEventArgs : EventArgs
    {
        public QueuedTaskEventArgs(IQueuedTask task)
        {
            this.Task = task;
        }

        public IQueuedTask Task { get; private set; }
    }
}
