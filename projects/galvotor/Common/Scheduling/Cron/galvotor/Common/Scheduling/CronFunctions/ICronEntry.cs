/*
 * Declares a schedule field: its values, expression, bounds, first value and a Next lookup from a
 * start.
 */
using System.Collections.Generic;

namespace galvotor.Common.Scheduling.Cron.galvotor.Common.Scheduling.CronFunctions
{
    public interface ICronEntry
    {
        List<int> Values { get; }
        string Expression { get; }

        int MinValue { get; }
        int MaxValue { get; }

        int First { get; }
        int Next(int start);
    }
}
