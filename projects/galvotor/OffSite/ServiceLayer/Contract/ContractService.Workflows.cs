/*
 * Collects local workflow data that needs uploading and merges the server's reply back into the
 * local contract database. It first finds the newest server timestamp held in any of six local
 * tables. It then gathers each table's rows whose local and server timestamps disagree and logs
 * them. It sends the rows and that timestamp to the synchronization client in one call. Only if
 * the call succeeds are the returned collections saved locally.
 */
using System;
using System.Linq;

using galvotor.Common.Objects.Communication;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.OffSite;

using IQToolkit.Data.Common;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService
    {
        /// <summary>
        /// Reads from and writes to the ContractDatabase session, and uses ContractId, which must
        /// be a parseable Guid.
        /// </summary>
        private void SynchroniseWorkflows()
        {
            var workFlowWrapper = new WorkflowWrapper();

            // Floor value that is sent unchanged when every table is empty or no stored server
            // timestamp is later than it.
            DateTimeOffset latestServerTimeStamp = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);

            // Any() guards each Max, so an empty table is skipped instead of being aggregated over
            // no rows. The six blocks keep a running maximum: if workflows peak at T1 and profiles
            // at a later T2, T2 is what gets sent.
            if (ContractDatabase.Session().GetTable<OffSiteWorkflow>().Any())
            {
                var latestWorkflow = ContractDatabase.Session().GetTable<OffSiteWorkflow>().Max(x => x.ServerTimeStamp);

                if (latestWorkflow > latestServerTimeStamp)
                    latestServerTimeStamp = latestWorkflow;
            }
            if (ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskProfile>().Any())
            {
                var latestSubtaskProfile =ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskProfile>().Max(x => x.ServerTimeStamp);

                if (latestSubtaskProfile > latestServerTimeStamp)
                    latestServerTimeStamp = latestSubtaskProfile;
            }
            if (ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskCapability>().Any())
            {
                var latestSubTaskCapability =ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskCapability>().Max(x => x.ServerTimeStamp);

                if (latestSubTaskCapability > latestServerTimeStamp)
                    latestServerTimeStamp = latestSubTaskCapability;
            }
            if (ContractDatabase.Session().GetTable<OffSiteProfile>().Any())
            {
                var latestProfile = ContractDatabase.Session().GetTable<OffSiteProfile>().Max(x => x.ServerTimeStamp);

                if (latestProfile > latestServerTimeStamp)
                    latestServerTimeStamp = latestProfile;
            }
            if (ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportAction>().Any())
            {
                var latestWorkPostImportAction = ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportAction>().Max(x => x.ServerTimeStamp);

                if (latestWorkPostImportAction > latestServerTimeStamp)
                    latestServerTimeStamp = latestWorkPostImportAction;
            }
            if (ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportActionConfigItem>().Any())
            {
                var latestWorkPostImportActionConfigItem = ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportActionConfigItem>().Max(x => x.ServerTimeStamp);

                if (latestWorkPostImportActionConfigItem > latestServerTimeStamp)
                    latestServerTimeStamp = latestWorkPostImportActionConfigItem;
            }

            // Rows whose LocalTimeStamp differs from their ServerTimeStamp are the ones uploaded.
            // Rows with matching stamps are left out of the wrapper.
            workFlowWrapper.Workflows = ContractDatabase.Session().GetTable<OffSiteWorkflow>().Where(x => x.LocalTimeStamp != x.ServerTimeStamp).ToList();
            workFlowWrapper.WorkflowActionSubTaskProfiles = ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskProfile>().Where(x => x.LocalTimeStamp != x.ServerTimeStamp).ToList();
            workFlowWrapper.WorkflowActionSubTaskCapabilities = ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskCapability>().Where(x => x.LocalTimeStamp != x.ServerTimeStamp).ToList();
            workFlowWrapper.Profiles = ContractDatabase.Session().GetTable<OffSiteProfile>().Where(x => x.LocalTimeStamp != x.ServerTimeStamp).ToList();
            workFlowWrapper.WorkflowPostImportActions = ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportAction>().Where(x => x.LocalTimeStamp != x.ServerTimeStamp).ToList();
            workFlowWrapper.WorkflowPostImportActionConfigItems = ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportActionConfigItem>().Where(x => x.LocalTimeStamp != x.ServerTimeStamp).ToList();

            // Each uploaded collection is logged before the upload call, so the log entries exist
            // even if that call then fails.
            InsertIntoCommunicationLog(workFlowWrapper.Workflows, true);
            InsertIntoCommunicationLog(workFlowWrapper.WorkflowActionSubTaskProfiles, true);
            InsertIntoCommunicationLog(workFlowWrapper.WorkflowActionSubTaskCapabilities, true);
            InsertIntoCommunicationLog(workFlowWrapper.Profiles, true);
            InsertIntoCommunicationLog(workFlowWrapper.WorkflowPostImportActions, true);
            InsertIntoCommunicationLog(workFlowWrapper.WorkflowPostImportActionConfigItems, true);

            // Guid.Parse throws a FormatException if ContractId is not a valid Guid. In that case
            // nothing is sent, although the log entries above have already been written.
            var result = _ServiceContext.OffSiteSynchronizationClient.UploadAndRetrieveWorkflow(Guid.Parse(ContractId), latestServerTimeStamp, workFlowWrapper);
            // On failure nothing is saved, and this method does not touch the local rows. Their
            // timestamps still disagree, so the same rows are selected again on the next run.
            if (result.IsSuccessful)
            {
                // Profiles are saved before workflows and the other collections, in a different
                // order from the one used to build the upload.
                SaveEntities(result.Result.Profiles);
                SaveEntities(result.Result.Workflows);
                SaveEntities(result.Result.WorkflowActionSubTaskProfiles);
                SaveEntities(result.Result.WorkflowActionSubTaskCapabilities);
                SaveEntities(result.Result.WorkflowPostImportActions);
                SaveEntities(result.Result.WorkflowPostImportActionConfigItems);
            }
        }  
    }


}
