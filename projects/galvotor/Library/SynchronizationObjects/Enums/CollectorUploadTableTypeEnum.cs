namespace galvotor.Library.SynchronizationObjects.Enums
{
    /// <summary>
    /// The kind of content of a collector upload row (CollectorUploadTable.UploadType), sent to the
    /// portal by number. Nothing in the program names a member; a plugin passes the kind with its
    /// content.
    /// </summary>
    public enum CollectorUploadTableTypeEnum
    {
        Undefined = 0,
        Data = 1
    }
}
