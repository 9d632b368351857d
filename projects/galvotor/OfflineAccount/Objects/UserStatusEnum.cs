namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// The instatus of the user of the library in el OfflineVendor.
    /// </summary>
    public enum UserStatusEnum
    {
        /// <summary>
        /// This is the zero value, so a user whose Status is never set counts as inactive.
        /// </summary>
        Inactive,
        Active
    }
}
