/*
 * Wraps a queue of IQueuedTask items behind a lock and raises events on thread-pool tasks.
 * TaskAvailable is raised after each Enqueue, and after a Dequeue that leaves items behind.
 * TaskDequeued is raised with the removed task after each Dequeue. Handlers therefore run
 * asynchronously, possibly after the calling method has returned and in no fixed order with one
 * another. Subscribing locks the instance while queue access locks the Queue object, so the two
 * use separate locks.
 */
namespace galvotor.Library.TaskQueue
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class TaskQueue
    {
        private EventHandler taskAvailable;
        private EventHandler<QueuedTaskEventArgs> taskDequeued;

        /// <summary>
        /// Every read or change of this queue in the class happens inside lock (Queue).
        /// </summary>
        private Queue<IQueuedTask> Queue = new Queue<IQueuedTask>();
        public TaskQueue()
        {

        }

        public event EventHandler TaskAvailable
        {
            add
            {
                lock (this)
                {
                    taskAvailable = (EventHandler)Delegate.Combine(taskAvailable, value);
                }
            }
            remove
            {
                lock (this)
                {
                    taskAvailable = (EventHandler)Delegate.Remove(taskAvailable, value);
                }
            }
        }

        public event EventHandler<QueuedTaskEventArgs> TaskDequeued
        {
            add
            {
                lock (this)
                {
                    taskDequeued = (EventHandler<QueuedTaskEventArgs>)Delegate.Combine(taskDequeued, value);
                }
            }
            remove
            {
                lock (this)
                {
                    taskDequeued = (EventHandler<QueuedTaskEventArgs>)Delegate.Remove(taskDequeued, value);
                }
            }
        }

        public void Enqueue(IQueuedTask task)
        {
            lock (Queue)
            {
                Queue.Enqueue(task);
            }
            Task.Factory.StartNew(FireTaskAvailable);
        }

        /// <summary>
        /// Throws InvalidOperationException when the queue is empty, as Queue&lt;T&gt;.Peek does.
        /// </summary>
        public IQueuedTask Peek()
        {
            lock (Queue)
            {
                return Queue.Peek();
            }
        }

        public IQueuedTask Dequeue()
        {
            IQueuedTask task;
            bool remaining;
            lock (Queue)
            {
                task = Queue.Dequeue();
                // Count is read under the same lock as the removal, so it reflects the state right
                // after it; e.g. with two items queued, one Dequeue leaves remaining true and
                // TaskAvailable is raised again.
                remaining = Queue.Count > 0;
            }
            Task.Factory.StartNew(() => FireTaskDequeued(task));

            if (remaining)
            {
                Task.Factory.StartNew(FireTaskAvailable);
            }

            return task;
        }

        /// <summary>
        /// Runs on a pool thread; with no subscribers at that moment the notification is dropped,
        /// not deferred.
        /// </summary>
        private void FireTaskAvailable()
        {
            if (taskAvailable != null)
            {
                taskAvailable(this, new EventArgs());
            }
        }

        private void FireTaskDequeued(IQueuedTask task)
        {
            if (taskDequeued != null)
            {
                taskDequeued(this, new QueuedTaskEventArgs(task));
            }
        }
    }
}
