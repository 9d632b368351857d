// Stand-in of the vendor's portal: the contract-level operations of its synchronization service.
// Uploads are kept per contract (PortalQueries.Upload) and answered with every record of the kind
// changed after the client's time stamp, the uploaded ones included. It is also the licence server,
// and it always refuses: every licence row it sends has IsEnabled false.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using galvotor.Library.OffSiteEnvironment;
using PortalServer.Store;
using Sync = galvotor.Library.WcfClientManager.SynchronizationService;

namespace PortalServer.Services
{
    public partial class SynchronizationService
    {
        /// <summary>Runs an answer of a contract under the store's lock; an unknown contract is refused.</summary>
        T ForContract<T>(Guid contractId, Func<ContractRecord, T> answer) where T : new()
        {
            lock (store)
            {
                ContractRecord contract = store.State.Contract(contractId);
                return contract == null ? Reply.Fail<T>("Unknown contract " + contractId) : answer(contract);
            }
        }

        /// <summary>Stores the uploaded records and answers those changed after the time stamp.</summary>
        TW Update<TW, T>(Guid contractId, DateTimeOffset timeStamp, T[] toUpdate) where TW : new()
        {
            return ForContract(contractId, c =>
            {
                store.Upload(contractId, toUpdate);
                store.Save();
                return Reply.Ok<TW>(store.State.Since<T>(contractId, timeStamp));
            });
        }

        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp UpdateMappings(Guid contractId, DateTimeOffset localTimeStamp, Sync.OffSiteMapping[] toUpdate) { return Update<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp, Sync.OffSiteMapping>(contractId, localTimeStamp, toUpdate); }
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho UpdateDbDataQueries(Guid contractId, DateTimeOffset localTimeStamp, Sync.OffSiteDbDataQuery[] toUpdate) { return Update<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho, Sync.OffSiteDbDataQuery>(contractId, localTimeStamp, toUpdate); }
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S UpdateTabularDataQueries(Guid contractId, DateTimeOffset localTimeStamp, Sync.OffSiteTabularDataQuery[] toUpdate) { return Update<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S, Sync.OffSiteTabularDataQuery>(contractId, localTimeStamp, toUpdate); }
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho UpdateActionDependencies(Guid contractId, DateTimeOffset localTimeStamp, Sync.OffSiteActionDependency[] toUpdate) { return Update<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho, Sync.OffSiteActionDependency>(contractId, localTimeStamp, toUpdate); }
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp UpdateValueExpressions(Guid contractId, DateTimeOffset localTimeStamp, Sync.OffSiteValueExpression[] toUpdate) { return Update<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp, Sync.OffSiteValueExpression>(contractId, localTimeStamp, toUpdate); }
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho UpdateCodeMappings(Guid contractId, DateTimeOffset localTimeStamp, Sync.OffSiteCodeMapping[] toUpdate) { return Update<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho, Sync.OffSiteCodeMapping>(contractId, localTimeStamp, toUpdate); }
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho UpdateCodeLists(Guid contractId, DateTimeOffset localTimeStamp, Sync.OffSiteCodeList[] toUpdate) { return Update<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho, Sync.OffSiteCodeList>(contractId, localTimeStamp, toUpdate); }
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho UpdateKeyRegistrations(Guid contractId, DateTimeOffset localTimeStamp, Sync.OffSiteKeyRegistration[] toUpdate) { return Update<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho, Sync.OffSiteKeyRegistration>(contractId, localTimeStamp, toUpdate); }

        public Sync.CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO UploadAndRetrieveConfiguration(Guid contractId, DateTimeOffset? localTimeStamp, Sync.ConfigurationWrapper configuration)
        {
            return ForContract(contractId, c =>
            {
                store.Upload(contractId, configuration?.ConfigTrees);
                store.Upload(contractId, configuration?.ConfigItems);
                store.Save();
                return Reply.Ok<Sync.CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO>(new Sync.ConfigurationWrapper
                {
                    ConfigTrees = store.State.Since<Sync.OffSiteConfigTree>(contractId, localTimeStamp),
                    ConfigItems = store.State.Since<Sync.OffSiteConfigItem>(contractId, localTimeStamp)
                });
            });
        }

        public Sync.CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO UploadAndRetrieveWorkflow(Guid contractId, DateTimeOffset? localTimeStamp, Sync.WorkflowWrapper workflowWrapper)
        {
            return ForContract(contractId, c =>
            {
                Sync.WorkflowWrapper w = workflowWrapper ?? new Sync.WorkflowWrapper();
                store.Upload(contractId, w.Workflows);
                store.Upload(contractId, w.Profiles);
                store.Upload(contractId, w.WorkflowActionSubTaskProfiles);
                store.Upload(contractId, w.WorkflowActionSubTaskCapabilities);
                store.Upload(contractId, w.WorkflowPostImportActions);
                store.Upload(contractId, w.WorkflowPostImportActionConfigItems);
                store.Save();
                return Reply.Ok<Sync.CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO>(new Sync.WorkflowWrapper
                {
                    Workflows = store.State.Since<Sync.OffSiteWorkflow>(contractId, localTimeStamp),
                    Profiles = store.State.Since<Sync.OffSiteProfile>(contractId, localTimeStamp),
                    WorkflowActionSubTaskProfiles = store.State.Since<Sync.OffSiteWorkflowActionSubTaskProfile>(contractId, localTimeStamp),
                    WorkflowActionSubTaskCapabilities = store.State.Since<Sync.OffSiteWorkflowActionSubTaskCapability>(contractId, localTimeStamp),
                    WorkflowPostImportActions = store.State.Since<Sync.OffSiteWorkflowPostImportAction>(contractId, localTimeStamp),
                    WorkflowPostImportActionConfigItems = store.State.Since<Sync.OffSiteWorkflowPostImportActionConfigItem>(contractId, localTimeStamp)
                });
            });
        }

        public Sync.CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO UploadAndRetrieveCustomTypeAndFieldDefinition(Guid contractId, DateTimeOffset? localTimeStamp, Sync.CustomTypeAndFieldDefinitionWrapper customTypeAndFieldDefinitionWrapper)
        {
            return ForContract(contractId, c =>
            {
                Sync.CustomTypeAndFieldDefinitionWrapper w = customTypeAndFieldDefinitionWrapper ?? new Sync.CustomTypeAndFieldDefinitionWrapper();
                store.Upload(contractId, w.CustomTypes);
                store.Upload(contractId, w.CustomFields);
                store.Upload(contractId, w.CustomRelations);
                store.Upload(contractId, w.CustomRelationFields);
                store.Save();
                return Reply.Ok<Sync.CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO>(new Sync.CustomTypeAndFieldDefinitionWrapper
                {
                    CustomTypes = store.State.Since<Sync.OffSiteCustomTypeDefinition>(contractId, localTimeStamp),
                    CustomFields = store.State.Since<Sync.OffSiteCustomFieldDefinition>(contractId, localTimeStamp),
                    CustomRelations = store.State.Since<Sync.OffSiteCustomRelationDefinition>(contractId, localTimeStamp),
                    CustomRelationFields = store.State.Since<Sync.OffSiteCustomRelationField>(contractId, localTimeStamp)
                });
            });
        }

        /// <summary>A licence row for each plugin and action of the contract's products, by the type's
        /// full name (plugins are matched on BuildPluginConfigItemKey, actions on TypeName) and with the
        /// product's id as the item's id; none is enabled.</summary>
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho GetContractProductItemsByContractId(Guid contractId, DateTimeOffset timeStamp, EnvironmentEnum branch)
        {
            return ForContract(contractId, c =>
            {
                var rows = from contractProduct in store.State.ContractProducts.Where(p => p.ContractId == contractId && !p.IsDeleted)
                           from product in store.State.Products.Where(p => p.Id == contractProduct.ProductId)
                           from typeName in product.PluginTypeNames.Concat(product.ActionTypeNames)
                           select new Sync.OffSiteContractProductItem { Id = RowId(contractId, typeName).ToString(), ContractId = contractId.ToString(), TypeName = typeName, BuildPluginConfigItemKey = typeName, BuildPluginConfigItemId = product.Id.ToString(), IsEnabled = false, ServerTimeStamp = contractProduct.ServerTimeStamp };
                return Reply.Sync<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho, Sync.OffSiteContractProductItem>(rows, r => r.ServerTimeStamp, timeStamp, r => r);
            });
        }

        /// <summary>The same id for the same licence row on every call.</summary>
        static Guid RowId(Guid contractId, string typeName)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(contractId + "/" + typeName)));
            }
        }

        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho GetContractTemplatesByContractId(Guid contractId, DateTimeOffset timeStamp, EnvironmentEnum branch)
        {
            return ForContract(contractId, c => Reply.Sync<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho, Sync.OffSiteContractTemplate>(
                store.State.Templates.Where(t => t.ContractId == contractId.ToString()), t => t.ServerTimeStamp, timeStamp, t => t));
        }

        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho GetContractTemplateStylesByContractId(Guid contractId, DateTimeOffset timeStamp, EnvironmentEnum branch)
        {
            return ForContract(contractId, c => Reply.Sync<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho, Sync.OffSiteContractTemplateStyle>(
                store.State.TemplateStyles.Where(t => t.ContractId == contractId.ToString()), t => t.ServerTimeStamp, timeStamp, t => t));
        }

        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho SynchronizeOffsiteNewsItems(Guid contractId, DateTimeOffset timeStamp, EnvironmentEnum branch)
        {
            return ForContract(contractId, c => Reply.Sync<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho, Sync.OffSiteNewsItem>(store.State.News, n => n.ServerTimeStamp, timeStamp, n => n));
        }

        /// <summary>A client whose extra time stamp is not the managed lists' reset time gets the whole list.</summary>
        public Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho GetManagedListItemsByContractId(Guid contractId, string typeName, DateTimeOffset timeStamp, DateTimeOffset timeStampExtra1, EnvironmentEnum branch)
        {
            return ForContract(contractId, c => Reply.Sync<Sync.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho, Sync.OffSiteManagedListItem>(
                store.State.ManagedListItems.Where(i => i.ContractId == contractId.ToString() && i.ManagedListTypeName == typeName), i => i.ServerTimeStamp,
                timeStampExtra1 == c.ManagedListsResetOn ? timeStamp : DateTimeOffset.MinValue, i => i, c.ManagedListsResetOn));
        }

        /// <summary>All themes of the contract (with their files' contents) when any changed after the
        /// time stamp or the client holds other themes; none otherwise.</summary>
        public Sync.CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d GetClientThemesByContractId(Guid contractId, Guid[] themeIds, DateTimeOffset timeStamp)
        {
            return ForContract(contractId, c =>
            {
                ThemeRecord[] themes = store.State.Themes.Where(t => c.ThemeIds.Contains(t.Id)).ToArray();
                ThemeFileRecord[] files = store.State.ThemeFiles.Where(f => c.ThemeIds.Contains(f.ThemeId)).ToArray();
                DateTimeOffset? newest = themes.Select(t => t.ServerTimeStamp).Concat(files.Select(f => f.ServerTimeStamp)).DefaultIfEmpty().Max();
                bool changed = newest > timeStamp || !new System.Collections.Generic.HashSet<Guid>(themeIds ?? new Guid[0]).SetEquals(c.ThemeIds);
                var reply = Reply.Ok<Sync.CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d>(new Sync.ContractThemeSyncResult
                {
                    Themes = changed ? themes.Select(OffSiteTheme).ToArray() : new Sync.OffSiteTheme[0],
                    FileMetas = changed ? files.Select(OffSiteThemeFile).ToArray() : new Sync.OffSiteThemeFile[0]
                });
                reply.ServerSideCount = themes.Length;
                reply.ServerSideMaxTimeStamp = themes.Length == 0 ? null : newest;
                return reply;
            });
        }

        /// <summary>A theme names its logos by id; their contents travel in FileMetas.</summary>
        static Sync.OffSiteTheme OffSiteTheme(ThemeRecord t)
        {
            return new Sync.OffSiteTheme { Id = t.Id.ToString(), Name = t.Name, Content = t.Content, SmallLogoFileId = t.SmallLogoFileId?.ToString(), LargeLogoFileId = t.LargeLogoFileId?.ToString(), PrintLogoFileId = t.PrintLogoFileId?.ToString(), ServerTimeStamp = t.ServerTimeStamp };
        }

        Sync.OffSiteThemeFile OffSiteThemeFile(ThemeFileRecord f)
        {
            return new Sync.OffSiteThemeFile { Id = f.Id.ToString(), FileName = f.FileName, MimeType = f.MimeType, Hash = f.Hash, Content = System.IO.File.ReadAllBytes(store.FilePath(f.Id)), ServerTimeStamp = f.ServerTimeStamp };
        }

        public Sync.CommunicationSynchronisationResultWrapperOfboolean CollectorUploadTable(Guid id, Guid contractId, Sync.CollectorUploadTableTypeEnum uploadType, int version, string content)
        {
            return ForContract(contractId, c => Received("ISynchronizationService.CollectorUploadTable", new { id, contractId, uploadType, version, content }));
        }

        public Sync.CommunicationSynchronisationResultWrapperOfboolean UploadMigrationBackup(Guid userId, Guid contractId, DateTimeOffset timeStamp, string content, string schedule, EnvironmentEnum branch)
        {
            return ForContract(contractId, c => Received("ISynchronizationService.UploadMigrationBackup", new { userId, contractId, timeStamp, content, schedule, branch }));
        }

        /// <summary>Keeps the sessions of the contract's databases (by Id).</summary>
        public Sync.CommunicationSynchronisationResultWrapperOfboolean SynchronizeDatabaseSessions(Guid contractId, Sync.dtoSynchOnlineDatabaseSession[] databaseSessions, EnvironmentEnum branch)
        {
            return ForContract(contractId, c =>
            {
                store.Upload(contractId, databaseSessions);
                store.Save();
                return Reply.Ok<Sync.CommunicationSynchronisationResultWrapperOfboolean>(true);
            });
        }

        /// <summary>Ends the contract's settings unlock.</summary>
        public Sync.CommunicationSynchronisationResultWrapperOfboolean LockContract(Guid contractId)
        {
            return ForContract(contractId, c =>
            {
                c.SettingsUnlockedUntil = null;
                return Received("ISynchronizationService.LockContract", new { contractId });
            });
        }

        /// <summary>Granted (for SystemService.SettingsUnlockDuration) to a user with a role on the
        /// contract, refused (no duration) to others.</summary>
        public Sync.CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg RequestSettingsUnlockForContract(Guid contractId, Guid userId)
        {
            return ForContract(contractId, c =>
            {
                bool granted = store.State.HasRoleOn(userId, contractId);
                c.SettingsUnlockedUntil = granted ? DateTimeOffset.UtcNow + SystemService.SettingsUnlockDuration : (DateTimeOffset?)null;
                store.Receive("ISynchronizationService.RequestSettingsUnlockForContract", new { contractId, userId, granted });
                return Reply.Ok<Sync.CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg>(granted ? SystemService.SettingsUnlockDuration : (TimeSpan?)null);
            });
        }

        Sync.CommunicationSynchronisationResultWrapperOfboolean Received(string operation, object arguments)
        {
            store.Receive(operation, arguments);
            return Reply.Ok<Sync.CommunicationSynchronisationResultWrapperOfboolean>(true);
        }
    }
}
