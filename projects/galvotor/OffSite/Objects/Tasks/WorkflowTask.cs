/*
 * Queued task carrying an OffSiteWorkflow, which stays null until assigned. The constructor swaps
 * BaseTask's to_do_26px image for process_26px.
 */
using galvotor.Common.Resources.Properties;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.OffSite.Objects.Tasks
{
    public class WorkflowTask : BaseTask
    {

        #region Properties

        public OffSiteWorkflow Workflow { get => workflow; set => workflow = value; }

        #endregion

        #region Constructors

        public WorkflowTask() {
            Image = Resources.process_26px;
        }

        #endregion

        #region Fields

        private OffSiteWorkflow workflow;

        #endregion
    }
}
