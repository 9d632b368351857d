using System;
using System.Collections.Generic;

namespace galvotor.OffSite.Objects.DataTransfer
{
    /// <summary>
    /// Backup of a contract's data sent to the portal before the contract is migrated: per plugin
    /// (key) the serialized rows of each entity type (type full name to JSON).
    /// </summary>
    public class dtoMigrationHolderContract
    {
        public string ContractHash { get; set; }

        public Guid ContractId { get; set; }

        public Dictionary<string, Dictionary<string, string>> PluginTypeAndDataHolders { get; set; } = new Dictionary<string, Dictionary<string, string>>();
    }
}
