/*
 * Contract for one parsed cron field: its allowed range, its expanded matching values, and first
 * or next match lookups.
 */
using System.Collections.Generic;

namespace galvotor.Common.Scheduling.Cron
{
    namespace galvotor.Common.Scheduling.CronFunctions
    {
        internal interface ICronEntry
        {
            List<int> Values { get; }
            string Expression { get; }
            int MinValue { get; }
            int MaxValue { get; }
            int First { get; }
            int Next(int minValue);
            
        }
    }
}
