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
        WriteContract
    }
}
