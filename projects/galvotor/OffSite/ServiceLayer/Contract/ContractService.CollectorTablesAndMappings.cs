/*
 * Pushes locally queued collector uploads to the backend and reconciles contract themes, workflow
 * tasks, mappings, value expressions and code mappings with the server. Collector uploads are
 * resumed from a stored creation-date watermark. Themes and file metadata are saved from a server
 * result, and local rows the server no longer lists are removed. Workflow tasks are created or
 * refreshed per server workflow and soft-deleted when their workflow disappears. Each
 * mapping-style table sends its locally edited rows along with its highest server timestamp, but
 * only while the service reports itself online.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.Communication.Theme;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.Objects.Scheduler.TaskDefinitions;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Workflow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        /// <summary>
        /// Uploads each pending collector row in creation order and advances the stored watermark
        /// only after the loop ends without an exception.
        /// </summary>
        private void UploadCollectorTables()
        {
            var localCollectorUploadTable =
                storage.Session().GetTable<Objects.OffSite.CollectorUploadTable>()
                    .OrderBy(t => t.CreatedOn).AsQueryable();
            // Without a stored watermark every local row is uploaded; with one, only rows created
            // strictly after it are sent.
            if (TryGetKeyValuePairValue(SyncUploadTableHighestDateTime, out DateTime? lastSyncTime) == true && lastSyncTime.HasValue)
            {
                localCollectorUploadTable = localCollectorUploadTable.Where(t =>
                    t.CreatedOn > lastSyncTime || lastSyncTime == null);
            }

            try
            {
                var syncFailed = false;
                // Starts from the stored watermark so that an empty batch would save the same
                // value back unchanged.
                var lastCreationDate = lastSyncTime;
                foreach (var localSingleCollectorUploadTable in
                    localCollectorUploadTable)
                {
                    // Recorded before the upload, so after the loop it holds the creation date of
                    // the last row sent.
                    lastCreationDate = localSingleCollectorUploadTable.CreatedOn;

                    var result = _ServiceContext.OffSiteSynchronizationClient.CollectorUploadTable(
                        Guid.Parse(localSingleCollectorUploadTable.Id),
                        Guid.Parse(localSingleCollectorUploadTable.ContractId),
                        localSingleCollectorUploadTable.UploadType,
                        localSingleCollectorUploadTable.Version,
                        localSingleCollectorUploadTable.Content);

                    // The flag is set on each successful upload; a failed result throws, which
                    // skips the watermark save below.
                    if (result.IsSuccessful == true)
                    {
                        syncFailed = true;
                    }
                    else
                    {
                        throw new Exception(
                            "Could not save content for contract to the backend. " +
                            result.GetErrorMessages());
                    }
                }
                // Saved only when at least one row was sent. If any upload throws, the empty catch
                // leaves the watermark as it was, so rows already sent in this pass are sent again
                // on the next call.
                if (syncFailed == true)
                {
                    SaveKeyValuePairValue(SyncUploadTableHighestDateTime, lastCreationDate);
                }
            }
            catch
            {
            }
        }

        private void SyncContractThemes(ContractThemeSyncResult serverSyncResult)
        {
            SaveEntities(serverSyncResult.FileMetas);
            SaveEntities(serverSyncResult.Themes);

            // An empty server theme list skips the deletions, so local themes and file metadata
            // are kept rather than wiped.
            if (serverSyncResult.Themes.Count > 0)
            {
                DeleteStaleRecords(serverSyncResult.Themes);
                DeleteStaleRecords(serverSyncResult.FileMetas);
            }
        }

        /// <summary>
        /// Deletes every local row of type T whose Id is absent from the server list, comparing
        /// each local row against the whole list.
        /// </summary>
        private void DeleteStaleRecords<T>(List<T> serverTable) where T : Library.Orm.Interfaces.IOfflineBaseClass
        {
            foreach (var localTheme in storage.Session().GetTable<T>().ToList())
            {
                if (serverTable.Where(t => t.Id == localTheme.Id).Any() == false)
                {
                    storage.Session().GetTable<T>().Delete(localTheme);
                }
            }
        }

        /// <summary>
        /// Mirrors the server workflows as offline tasks for the account, matching them through the
        /// WorkflowId stored in each task's serialized definition.
        /// </summary>
        private void SyncWorkflowTasks()
        {
            var workflowDefinitionName =
                Library.Assemblies.AssemblyFunctions.GetFullyQualifiedName(typeof(WorkflowTaskDefinition));

            // Only tasks whose definition type is the fully qualified workflow definition name are
            // considered, and each definition is deserialized once here for matching.
            var offlineTasks =
                accountService
                    .GetOfflineTasks(contractId)
                    .Where(t => t.TaskDefinitionType == workflowDefinitionName)
                    .Select(t => new { OfflineTask = t, TaskDefinition = Library.Converters.JsonConverter.DeserializeObject<WorkflowTaskDefinition>(t.TaskDefinition) }).ToList();

            var workflows = WorkflowService.GetWorkflows().ToList();

            foreach (var serverWorkflow in workflows)
            {
                // If several local tasks point at the same workflow, only the first is updated.
                var clientWorkflow = offlineTasks.Where(t => t.TaskDefinition.WorkflowId == serverWorkflow.Id).FirstOrDefault();
                OfflineTask offlineTask = null;

                // A server workflow with no local task gets a new one whose serialized definition
                // carries that workflow's Id.
                if (clientWorkflow == null)
                {
                    var taskDefinition = new WorkflowTaskDefinition()
                    {
                        WorkflowId = serverWorkflow.Id
                    };

                    offlineTask = new OfflineTask()
                    {
                        AccountId = AccountService.AccountId,
                        ContractId = ContractId,
                        TaskDefinition = Library.Converters.JsonConverter.SerializeObject(taskDefinition),
                        TaskDefinitionType = workflowDefinitionName
                    };
                }
                else
                {
                    offlineTask = clientWorkflow.OfflineTask;
                }
                // These fields are overwritten on every sync, so a matched task's status is reset
                // to Idle and its name and description follow the server.
                offlineTask.ConcurrentExecutionAllowed = false;
                offlineTask.ProductType = ProductScopeEnum.Offsite;
                offlineTask.TaskDescription = serverWorkflow.Description;
                offlineTask.TaskName = serverWorkflow.DisplayName;
                offlineTask.TaskStatus = TaskStatusEnum.Idle;
                AccountService.AccountDatabase.Session().GetTable<OfflineTask>().InsertOrUpdate(offlineTask);
            }

            // Tasks whose workflow is no longer on the server are flagged IsDeleted and updated
            // rather than removed.
            foreach (var localWorkflow in offlineTasks)
            {
                if (workflows.Where(t => t.Id == localWorkflow.TaskDefinition.WorkflowId).FirstOrDefault() == null)
                {
                    localWorkflow.OfflineTask.IsDeleted = true;
                    AccountService.AccountDatabase.Session().GetTable<OfflineTask>().Update(localWorkflow.OfflineTask);
                }
            }
        }

        public void UpdateMappings()
        {
            if (_ServiceContext.SystemClient.IsServiceOnline(false) == true)
            {
                var localData =
                    storage.Session().GetTable<OffSiteMapping>();

                // The highest server timestamp held locally tells the server which changes this
                // client already has.
                var localMaxTimeStamp = localData.Max(t => t.ServerTimeStamp);
                // Rows count as locally edited when LocalTimeStamp is set and differs from
                // ServerTimeStamp; only these are sent up.
                var outdatedData = localData.Where(t => t.LocalTimeStamp != null && t.LocalTimeStamp != t.ServerTimeStamp).ToList();

                InsertIntoCommunicationLog(outdatedData, true);

                // The rows are logged as outgoing before the call, and SaveResults stores whatever
                // the server returns.
                SaveResults(_ServiceContext.OffSiteSynchronizationClient.UpdateMappings(Guid.Parse(ContractId), localMaxTimeStamp, outdatedData));
            }
        }

        /// <summary>
        /// Same exchange as UpdateMappings, applied to the value expression table.
        /// </summary>
        public void UpdateValueExpressions()
        {
            if (_ServiceContext.SystemClient.IsServiceOnline(false) == true)
            {
                var localData =
                    storage.Session().GetTable<OffSiteValueExpression>();
                var localMaxTimeStamp = localData.Max(t => t.ServerTimeStamp);
                var outdatedData = localData.Where(t => t.LocalTimeStamp != null && t.LocalTimeStamp != t.ServerTimeStamp).ToList();

                InsertIntoCommunicationLog(outdatedData, true);
                SaveResults(_ServiceContext.OffSiteSynchronizationClient.UpdateValueExpressions(Guid.Parse(ContractId), localMaxTimeStamp, outdatedData));
            }
        }

        /// <summary>
        /// Same exchange as UpdateMappings, applied to the code mapping table.
        /// </summary>
        public void UpdateCodeMappings()
        {
            if (_ServiceContext.SystemClient.IsServiceOnline(false) == true)
            {
                var localData = storage.Session().GetTable<OffSiteCodeMapping>();


                var localMaxTimeStamp = localData.Max(t => t.ServerTimeStamp);
                var outdatedData = localData.Where(t => t.LocalTimeStamp != null && t.LocalTimeStamp != t.ServerTimeStamp).ToList();

                InsertIntoCommunicationLog(outdatedData, true);
                SaveResults(_ServiceContext.OffSiteSynchronizationClient.UpdateCodeMappings(Guid.Parse(ContractId), localMaxTimeStamp, outdatedData));
            }
        }
    }
}
