using System.Collections.Generic;

namespace galvotor.Library.FileHandlers
{
    /// <summary>
    /// A folder on disk and the hashes of the files in it. A file's path is
    /// AbsoluteLocation + FileHash.RelativeLocation + "\" + FileHash.FileName. Its RelativeLocation is
    /// the folder's path below the folder that was hashed, with a leading separator (empty for that
    /// folder itself).
    /// </summary>
    public class DirectoryHash : FileHash
    {
        public string AbsoluteLocation { get; set; }

        /// <summary>
        /// True for the folder that was hashed, false for the folders below it.
        /// </summary>
        public bool IsRootDir { get; set; }

        public List<FileHash> FileHashes { get; set; } = new List<FileHash>();
    }
}
