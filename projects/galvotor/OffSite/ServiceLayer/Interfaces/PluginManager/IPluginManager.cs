/*
 * Loads plugins from the contract configuration and runs their validate, import, export and
 * automatic database-session actions, each run reporting through an ActionExecutionResultWrapper.
 */
using System.Collections.Generic;
using galvotor.Common.Objects.IoC;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginLoader;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;

namespace galvotor.OffSite.ServiceLayer.Interfaces.PluginManager
{
    public interface IPluginManager : IIoC
    {
        IPluginLoader Loader { get; }

        IEnumerable<IPlugin> Plugins { get; }

        ActionExecutionResultWrapper ExecuteValidate();

        ActionExecutionResultWrapper ExecuteImport();

        ActionExecutionResultWrapper ExecuteExportActions(IEnumerable<ActionExecutionCommand> actionExecutionCommands);

        ActionExecutionResultWrapper AutoExecuteDatabaseSession();

        void LoadPlugins(OffSiteContractConfigCollection offSiteContractConfigCollection);

        /// <summary>
        /// Both out parameters must be assigned by any implementation before it returns, so callers
        /// always get values for them, possibly null, alongside the bool result for the listed
        /// action ids.
        /// </summary>
        bool ValidateImportMappings(out ILocalizedString message, out IList<IField> missingImportFields, List<string> listOfActions);

        List<string> GetAllActiveActionIds();
    }
}
