using System;
using System.Collections.Generic;
using System.Threading;

namespace galvotor.Library.CallLimiters
{
    /// <summary>
    /// Lets at most a given number of calls through in any window of the given length; a caller of
    /// WaitToProceed blocks until its call fits into the window.
    /// </summary>
    public class RateGate
    {
        private readonly int occurrences;
        private readonly TimeSpan timeUnit;
        // Start times of the calls let through within the last window, oldest first.
        private readonly Queue<DateTime> passed = new Queue<DateTime>();
        private readonly object sync = new object();

        public RateGate(int occurrences, TimeSpan timeUnit)
        {
            if (occurrences <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(occurrences), "Number of occurrences must be a positive integer");
            }
            if (timeUnit <= TimeSpan.Zero)
            {
                throw new ArgumentOutOfRangeException(nameof(timeUnit), "Time unit must be a positive span of time");
            }
            this.occurrences = occurrences;
            this.timeUnit = timeUnit;
        }

        /// <summary>
        /// Blocks until another call is allowed, then counts this call.
        /// </summary>
        public void WaitToProceed()
        {
            while (true)
            {
                TimeSpan wait;
                lock (sync)
                {
                    DateTime now = DateTime.UtcNow;
                    while (passed.Count > 0 && now - passed.Peek() >= timeUnit)
                    {
                        passed.Dequeue();
                    }
                    if (passed.Count < occurrences)
                    {
                        passed.Enqueue(now);
                        return;
                    }
                    wait = timeUnit - (now - passed.Peek());
                }
                Thread.Sleep(wait > TimeSpan.Zero ? wait : TimeSpan.FromMilliseconds(1));
            }
        }
    }
}
