/*
 * The first test installs and loads the plugin product, builds the database session for the
 * contract's default workflow and auto-executes it; the plugin's two actions exist and the
 * workflow names them, but the licence service refuses them, so they stay out of the session and
 * out of the executed ids. The second saves a workflow with one post-import action and its config
 * item, deletes the workflow, and finds the item's row still stored with IsDeleted set.
 */
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.WCFClients;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// A workflow of the contract runs with the contract's plugin product installed. The portal
    /// stand-in refuses every licence, so the licence check keeps the plugin's actions out of the
    /// workflow's database session and the run executes none of them.
    /// </summary>
    [Collection("Portal")]
    public class WorkflowTests
    {
        readonly PortalFixture portal;

        public WorkflowTests(PortalFixture portal)
        {
            this.portal = portal;
            // Runs before every test, so each fails at once if the service is not reachable.
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        [Fact]
        public void AutoExecuteRunsTheWorkflowAndTheLicenceCheckStopsThePluginsActions()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                // Loaded first so that the plugin's actions exist when the session is built and
                // the active actions are listed.
                PluginsLoadTests.LoadExamplePlugin(contract);
                // The contract's workflow from the portal, with its task in the account database.
                OffSiteWorkflow workflow = contract.ContractService.WorkflowService.GetDefaultWorkflow();
                Assert.Equal(PortalSeed.WorkflowId.ToString(), workflow.Id);
                // The offline task for the workflow is found by its definition text containing the
                // workflow id.
                Assert.Contains(contract.AccountService.GetOfflineTasks(OpenedContract.ContractId), t => t.TaskDefinition.Contains(workflow.Id));

                // Must run before CurrentDatabaseSession is read below; it builds that session for
                // this workflow.
                contract.ContractService.CreateOrUpdateDatabaseSessionForWorkflow(workflow.Id);

                // The plugin and its actions are loaded, the workflow names both, and its licence
                // rows refuse them.
                IBaseAction[] pluginActions = SessionHelper.GetActiveActions(contract.ContractService, null)
                    .Where(a => a.GetType().FullName == PortalSeed.PluginImportActionTypeName || a.GetType().FullName == PortalSeed.PluginExportActionTypeName).ToArray();
                // Exactly two: the plugin's import action and its export action.
                Assert.Equal(2, pluginActions.Length);
                // Both lists are sorted, so only the set of ids has to match the workflow's
                // sub-task profiles.
                Assert.Equal(pluginActions.Select(a => a.Id).OrderBy(i => i), workflow.WorkflowActionSubTaskProfiles.Select(p => p.ConfigItemContainerId).OrderBy(i => i));
                Assert.All(pluginActions, a => Assert.False(contract.ContractService.LicenseService.EvaluateHierarchyVisibility(a)));
                var session = contract.ContractService.CurrentDatabaseSession;
                Assert.Equal(workflow.Id, ((IOffSiteDatabaseSession)session).WorkflowId);
                Assert.DoesNotContain(session.SessionActions, s => pluginActions.Any(a => a.Id == s.ActionId));

                // Executes the current session automatically; the result lists the ids of the
                // session actions it ran.
                ActionExecutionResultWrapper result = contract.ContractService.AutoExecuteDatabaseSession();

                // The English error text becomes the assertion message if the run fails.
                Assert.True(result.IsSuccessful, result.GetErrorMessages().GetString("en"));
                Assert.DoesNotContain(result.Result.ExecutedSessionActionIds, id => session.SessionActions.Any(s => s.Id == id && pluginActions.Any(a => a.Id == s.ActionId)));
            }
        }

        [Fact]
        public void DeletingAWorkflowMarksTheConfigItemsOfItsPostImportActionsDeleted()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                var workflow = new OffSiteWorkflow { DisplayName = "Deleted" };
                var action = new OffSiteWorkflowPostImportAction { WorkflowId = workflow.Id, ContractId = OpenedContract.ContractId, ObjectName = "Action", Ordinal = 0 };
                // Linked by ids: the item points at the action, and the action points at the
                // workflow, before anything is saved.
                var item = new OffSiteWorkflowPostImportActionConfigItem { OffSiteWorkflowPostImportActionId = action.Id, ContractId = OpenedContract.ContractId, PropertyName = "Query", Content = "\"select 1\"" };
                action.OffSiteConfigItems = new List<OffSiteWorkflowPostImportActionConfigItem> { item };
                workflow.OffSiteWorkflowPostImportActions = new List<OffSiteWorkflowPostImportAction> { action };
                contract.ContractService.WorkflowService.SaveWorkflow(workflow);

                contract.ContractService.WorkflowService.DeleteWorkflow(workflow);

                // Single by id means the row is still in the table after the delete, only flagged.
                Assert.True(contract.ContractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportActionConfigItem>().Single(i => i.Id == item.Id).IsDeleted);
            }
        }
    }
}
