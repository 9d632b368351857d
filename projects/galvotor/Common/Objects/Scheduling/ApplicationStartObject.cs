namespace galvotor.Common.Objects.Scheduling
{
    /// <summary>
    /// What a start of the program from the command line (a scheduled task) asks for: the account
    /// and user to log on with and, for the run of one workflow, its contract and workflow. The
    /// ArgumentProcessor turns it into arguments and back, one per property.
    /// </summary>
    public class ApplicationStartObject
    {
        public string AccountId { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// Set together with WorkflowId, the run starts this contract's workflow instead of the
        /// account's due schedules.
        /// </summary>
        public string ContractId { get; set; }

        public string WorkflowId { get; set; }
    }
}
