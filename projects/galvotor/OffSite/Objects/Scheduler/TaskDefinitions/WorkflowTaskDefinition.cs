/*
 * Plain holder for a workflow id string: a property over a private field, with no checks.
 */
namespace galvotor.OffSite.Objects.Scheduler.TaskDefinitions
{
    public class WorkflowTaskDefinition
    {
        #region Properties

        public string WorkflowId { get => workflowId; set => workflowId = value; }

        #endregion

        #region Fields

        private string workflowId;

        #endregion
    }
}
