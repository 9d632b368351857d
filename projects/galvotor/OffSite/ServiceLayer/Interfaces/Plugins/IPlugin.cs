/*
 * A plugin reaches the account and contract services through Context and holds its contract
 * product configuration in ContractProductConfig; both properties carry SkipConfigSerialization.
 * Plugins must be disposable, can fetch documents for an item by document type, and run their own
 * database scripts.
 */
using System;
using System.Linq;
using galvotor.Common.Objects;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.DataTransfer;
using galvotor.OffSite.Objects.OffSite.Enums;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    /// <summary>
    /// Derive from this interface to implement a plugin that acts as an enricher.
    /// </summary>
    public interface IPlugin : IPluginConfigItemContainerWithName, IDisposable
    {
        [SkipConfigSerialization]
        IPluginContext Context { get; set; }

        [SkipConfigSerialization]
        OffSiteContractProductConfigCollection ContractProductConfig { get; set; }

        IQueryable<dtoOffSiteDocumentWithDataAsStream> GetFiles<T>(T item, params OffSiteDocumentTypeEnum[] documentTypes) where T : Common.Objects.IContainsCreatedByContextId;

        void ExecutePluginDatabaseScripts();
    }
}
