using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Common.WCFClients;
using galvotor.Library.Assemblies;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.PostImportActions.General;
using galvotor.OffSite.Objects.ActionDataClasses.Records;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Converters;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// A post-import action of a workflow, run on rows as an import leaves them. The import stage
    /// of a run recreates the import tables before the import actions fill them (and the licence
    /// check keeps the plugin's import action out), so the rows are stored here and the action runs
    /// with the session action that the workflow's database session gave it.
    /// </summary>
    [Collection("Portal")]
    public class PostImportActionTests
    {
        readonly PortalFixture portal;

        public PostImportActionTests(PortalFixture portal)
        {
            this.portal = portal;
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        /// <summary>
        /// Saves a workflow whose only step is the query post-import action with the query, and
        /// creates the database session for it; returns the registered action and its session
        /// action.
        /// </summary>
        internal static ExecuteQueryPostImportAction QueryActionOfWorkflow(OpenedContract contract, string query, out ISessionAction sessionAction)
        {
            var workflow = new OffSiteWorkflow { DisplayName = "Post import", IsDefault = true, AutoExecuteTypes = AutoExecuteTypesEnum.Import };
            var postImportAction = new OffSiteWorkflowPostImportAction { WorkflowId = workflow.Id, ContractId = OpenedContract.ContractId, ObjectName = AssemblyFunctions.GetFullyQualifiedName(typeof(ExecuteQueryPostImportAction)), Ordinal = 0 };
            postImportAction.OffSiteConfigItems = new List<OffSiteWorkflowPostImportActionConfigItem>
            {
                new OffSiteWorkflowPostImportActionConfigItem { OffSiteWorkflowPostImportActionId = postImportAction.Id, ContractId = OpenedContract.ContractId, PropertyName = "Query", ConfigItemType = ConfigItemTypeEnum.CodeEditor, Content = JsonConverter.SerializeObject(query) }
            };
            workflow.OffSiteWorkflowPostImportActions = new List<OffSiteWorkflowPostImportAction> { postImportAction };
            contract.ContractService.WorkflowService.SaveWorkflow(workflow);

            contract.ContractService.CreateOrUpdateDatabaseSessionForWorkflow(workflow.Id);

            var action = SessionHelper.GetActiveActions(contract.ContractService, null).OfType<ExecuteQueryPostImportAction>().Single(a => a.Id == postImportAction.Id);
            sessionAction = contract.ContractService.CurrentDatabaseSession.SessionActions.Single(s => s.ActionId == postImportAction.Id);
            return action;
        }

        /// <summary>The open items of an import, in the table the import stage recreates.</summary>
        static void ImportOpenItems(OpenedContract contract, params DebtorOpenItem[] items)
        {
            var storage = contract.ContractService.ContractDatabase;
            storage.CreateTable(contract.ContractService.OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(DebtorOpenItem)), true);
            storage.Session().InsertEntities(items.ToList());
        }

        [Fact]
        public void TheQueryActionOfAWorkflowRunsItsQueryOnTheImportedRows()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                ISessionAction sessionAction;
                var action = QueryActionOfWorkflow(contract, "update ImportDebtorOpenItem set DebtorCode = 'D-1' where DebtorCode = 'D-2'", out sessionAction);
                Assert.Equal(OffSiteSessionActionClassificationEnum.PostImport, sessionAction.ActionClassification);
                ImportOpenItems(contract,
                    new DebtorOpenItem { Code = "I-1", DebtorCode = "D-1" },
                    new DebtorOpenItem { Code = "I-2", DebtorCode = "D-2" },
                    new DebtorOpenItem { Code = "I-3", DebtorCode = "D-2" },
                    new DebtorOpenItem { Code = "I-4", DebtorCode = "D-3" });

                action.Execute(sessionAction);

                var items = contract.ContractService.ContractDatabase.Session().GetEntities<DebtorOpenItem>().ToList();
                Assert.Equal(new[] { "D-1", "D-1", "D-1", "D-3" }, items.OrderBy(i => i.Code).Select(i => i.DebtorCode).ToArray());
                Assert.Equal(SessionActionStateEnum.ActionCompleted, sessionAction.ActionState);
                Assert.Equal(2L, sessionAction.ActionDataHolders.OfType<NumberOfRecords>().Single().Data.SummaryData);
            }
        }

        [Fact]
        public void AFailingQueryLeavesTheRowsAsTheyWereAndMarksTheSessionActionInError()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                ISessionAction sessionAction;
                var action = QueryActionOfWorkflow(contract, "update ImportDebtorOpenItem set DebtorCode = 'D-9'; update NoSuchTable set X = 1", out sessionAction);
                ImportOpenItems(contract, new DebtorOpenItem { Code = "I-1", DebtorCode = "D-1" });

                action.Execute(sessionAction);

                Assert.Equal("D-1", contract.ContractService.ContractDatabase.Session().GetEntities<DebtorOpenItem>().Single().DebtorCode);
                // The error is added to the session action as a validation message, which puts it
                // in the Error state.
                Assert.Equal(SessionActionStateEnum.Error, sessionAction.ActionState);
                Assert.True(sessionAction.HasError());
            }
        }
    }
}
