namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// Determines if the user is active on the contract or not.
    /// </summary>
    public enum ContractUserStatusEnum
    {
        /// <summary>
        /// This is the zero value, so a ContractUser whose Status is never set counts as inactive.
        /// </summary>
        Inactive,
        Active
    }
}
