namespace galvotor.Library.ConfigItems.Config
{
    /// <summary>
    /// Ordered from least to most access.
    /// </summary>
    public enum PermissionEnum
    {
        None,
        ReadOnly,
        WriteUser,
        WriteContract,
        /// <summary>
        /// Above every level, so no permission level reaches it: such items are shown but never
        /// editable.
        /// </summary>
        Invariant,

        // Other names the callers use for the levels above.
        Invisible = None,
        Hide = None,
        ReadWrite = WriteUser,
        Allow = WriteUser,
        PreventNewConfigItems = WriteContract,
        Manage = WriteContract
    }
}
