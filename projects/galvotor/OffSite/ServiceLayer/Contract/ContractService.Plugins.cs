/*
 * Rebuilds the contract's ORM type environment and loads its plugins. The type cache is cleared,
 * mapping context, entity types and plugins are registered, a workflow is chosen to create
 * post-import actions, and the database session is looked up once per service. The contract's
 * non-deleted action dependencies, custom type, field and relation definitions and data queries
 * are read from the contract database and passed, with the tabular data types, into the base
 * environment. Tables are created in two passes, before and after plugin config items are
 * processed. Imported and source fields are then tagged, and settings are refreshed and
 * synchronized.
 */
using System;
using System.Linq;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Logging;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Orm.Interfaces;
using IQToolkit.Data;
using galvotor.OffSite.ServiceLayer.Resources.Locale;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        /// <summary>
        /// Loads the plugins
        /// </summary>
        public void LoadPlugins(OffSiteWorkflow workflow)
        {
            // Runs before every registration below, so the registrations start from a cleared
            // container cache.
            storage.OrmTypeInfoContainer.ClearCache();
            EnvironmentHandler.InitializeMappingContext(mappingRegistrationService);
            EnvironmentHandler.RegisterEntityTypes(storage.OrmTypeInfoContainer, entityAssemblies);
            PluginManager.LoadPlugins(contractConfigs);
            OffSiteWorkflow selectedWorkflow = workflow;
            // A workflow passed in wins. Otherwise the session's stored workflow id is used, and
            // the default workflow is used only when there is no session or no stored id. On the
            // first call databaseSession may still be unset here, because the session lookup below
            // runs after this choice.
            if (selectedWorkflow == null)
            {
                string workflowId = databaseSession?.WorkflowId;
                if (workflowId == null)
                {
                    selectedWorkflow = workflowService.GetDefaultWorkflow();

                }
                else
                {
                    // If no workflow has the stored id, selectedWorkflow stays null and no post-import
                    // actions are created.
                    selectedWorkflow = workflowService.GetWorkflows().Where(w => w.Id == workflowId).FirstOrDefault();

                }

            }
            if (selectedWorkflow != null)
            {
                WorkflowService.CreatePostImportActionsFromWorkflow(selectedWorkflow);
            }

            // The flag is set before the lookup, so a lookup that throws is not retried on later
            // calls. The catch creates a new session instead.
            if (!isDatabaseSessionLookedUp)
            {
                isDatabaseSessionLookedUp = true;
                try
                {
                    databaseSession = SessionHelper.GetCurrentDatabaseSession(ref databaseSession, this);
                    // A session whose Version differs from this service's Version is replaced by a
                    // newly created one.
                    if (databaseSession.Version != Version)
                    {
                        this.CreateDatabaseSession();
                    }
                }
                catch (Exception ex)
                {
                    // A failed lookup is only logged at debug level before a new session is
                    // created.
                    Logger.Instance.Debug(String.Format(Texts.CREATE_DATBASESESSION_ERROR,
                                                        ex.Message));
                    CreateDatabaseSession();

                }
            }

            EnvironmentHandler.RegisterMappingReferencedTypes(storage.OrmTypeInfoContainer, mappingRegistrationService);
            CollectContractProductConfigs();

            var actionDependencies = ContractDatabase.Session().GetTable<OffSiteActionDependency>()
                .Where(ed => ed.ContractId == ContractId && !ed.IsDeleted).ToList();
            EnvironmentHandler.RegisterActionDependencies(mappingRegistrationService, actionDependencies);

            // With this policy, the relation definition query below loads each definition's
            // non-deleted custom relation fields along with it. Only that query's session is given
            // the policy.
            EntityPolicy policy = new EntityPolicy();
            policy.IncludeWith<OffSiteCustomRelationDefinition>(
                cr => cr.CustomRelationFields.Where(cf => cf.IsDeleted == false));

            var customTypeDefinitions = ContractDatabase.Session().GetTable<OffSiteCustomTypeDefinition>().
                Where(ctd => ctd.ContractId == ContractId && !ctd.IsDeleted).ToList();

            var customFieldDefinitions = ContractDatabase.Session().GetTable<OffSiteCustomFieldDefinition>().
                Where(cfd => cfd.ContractId == ContractId && !cfd.IsDeleted).ToList();

            var customRelationDefinitions = ContractDatabase.Session(null, policy).GetTable<OffSiteCustomRelationDefinition>().
                Where(crd => crd.ContractId == ContractId && !crd.IsDeleted).ToList();

            var dbDataQueries = ContractDatabase.Session().GetTable<OffSiteDbDataQuery>().
                Where(ddq => ddq.ContractId == ContractId && !ddq.IsDeleted).ToList();

            var tabularDataTypes = GetOffSiteTabularDataQueries(null);

            // Code list ORM types are registered before the base environment is loaded with the
            // definitions read above.
            EnvironmentHandler.RegisterCodeListOrmTypes(storage.OrmTypeInfoContainer, mappingRegistrationService);
            EnvironmentHandler.LoadBaseEnvironment(storage.OrmTypeInfoContainer, mappingRegistrationService, customTypeDefinitions,
                                                   customFieldDefinitions,
                                                   customRelationDefinitions, dbDataQueries, tabularDataTypes, ContractDatabase);

            // Extension types are skipped here because their code list descriptors only become
            // known after the plugin config items are processed; their tables are created in the
            // loop further down. Types that are no entities (mapping types) have no table.
            foreach (OrmTypeInfo ormTypeInfo in storage.OrmTypeInfoContainer.OrmTypeInfos.Where(o => o.IsEntity && !typeof(IIsExtension).IsAssignableFrom(o.ActualType)).ToList())
            {
                storage.CreateTable(ormTypeInfo, true);
            }

            // Read once here and reused for both the imported and the source field lookups at the
            // end.
            var allActiveActionIds = GetAllActiveActionIds();


            EnvironmentHandler.ProcessPluginConfigItems(this.PluginManager, mappingRegistrationService, OrmTypeInfoContainer);
            // Only code list tables whose list item type implements IIsExtension are handled here.
            // These are the extension types the first table pass left out.
            foreach (var codeListTableDescriptor in mappingRegistrationService.ListOfCodeListTables.Values.Where(c => typeof(IIsExtension).IsAssignableFrom(c.CodeListObjectTypeDescriptor.TypeHolder)))
            {
                // The lookup matches on the list item type; a descriptor with no registered type
                // info gets no table.
                var ormTypeInfo = storage.OrmTypeInfoContainer.OrmTypeInfos.Where(o => o.ActualType == codeListTableDescriptor.CodeListObjectTypeDescriptor.TypeHolder).FirstOrDefault();
                if (ormTypeInfo != null)
                {
                    storage.CreateTable(ormTypeInfo, true);
                }
            }
            // Runs after both table passes, so every table exists before fields are tagged on the
            // container's types.
            EnvironmentHandler.TagImportAndSourceFields(GetImportedFields(allActiveActionIds), GetSourceFields(allActiveActionIds, null), OrmTypeInfoContainer);

            // The refresh runs before SynchronizeSettings, and the two are the last steps of
            // loading.
            this.PluginSettingsManager.Refresh();
            // Settings are synchronized without the forced server pull and not as part of closing.
            this.SynchronizeSettings(false, false);
        }
    }
}
