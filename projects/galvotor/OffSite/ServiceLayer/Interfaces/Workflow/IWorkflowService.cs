/*
 * Lists, saves and deletes workflows and supplies a default one. It also builds an
 * ActionExecutionContext for one action id of a workflow and creates post-import actions from a
 * workflow.
 */
using System.Collections.Generic;
using galvotor.Common.Objects.IoC;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Workflow
{
    public interface IWorkflowService : IIoC
    {
        IEnumerable<OffSiteWorkflow> GetWorkflows();

        void SaveWorkflow(OffSiteWorkflow workflow);

        void DeleteWorkflow(OffSiteWorkflow workflow);

        void DeleteWorkflowPostImportAction(string id);

        ActionExecutionContext CreateActionExecutionContext(OffSiteWorkflow workflow, string actionId);

        OffSiteWorkflow GetDefaultWorkflow();

        void CreatePostImportActionsFromWorkflow(OffSiteWorkflow workflow);

        /// <summary>
        /// Returns object, so callers must cast the result to the action type they expect.
        /// </summary>
        object LoadWorkflowPostImportActionAndApplyConfiguration(OffSiteWorkflowPostImportAction action);
    }
}
