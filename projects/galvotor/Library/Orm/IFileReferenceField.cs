namespace galvotor.Library.Orm
{
    /// <summary>
    /// A record that refers to document files on disk.
    /// </summary>
    public interface IFileReferenceField
    {
        /// <summary>
        /// The references to the document files, held in one string.
        /// </summary>
        string DocumentsFilesReferences { get; }
    }
}
