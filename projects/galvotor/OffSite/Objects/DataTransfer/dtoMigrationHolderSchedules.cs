using System;
using System.Collections.Generic;

namespace galvotor.OffSite.Objects.DataTransfer
{
    /// <summary>
    /// Backup of the schedules that run a contract, sent with its migration backup: schedule id to
    /// the serialized schedule.
    /// </summary>
    public class dtoMigrationHolderSchedules
    {
        public string ContractHash { get; set; }

        public Guid ContractId { get; set; }

        public Dictionary<string, string> Schedules { get; set; } = new Dictionary<string, string>();
    }
}
