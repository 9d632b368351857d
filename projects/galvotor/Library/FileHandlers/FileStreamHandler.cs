using System.IO;

namespace galvotor.Library.FileHandlers
{
    /// <summary>
    /// Checks on files that other processes keep open.
    /// </summary>
    public static class FileStreamHandler
    {
        /// <summary>
        /// A file counts as locked when it cannot be opened exclusively, or when another process
        /// holds a lock on its first byte (FileStream.Lock). Under Mono an open stream does not
        /// keep other processes out, so there only the byte lock tells a held file. A missing
        /// file counts as not locked.
        /// </summary>
        public static bool IsFileLocked(FileInfo file)
        {
            if (!File.Exists(file.FullName))
            {
                return false;
            }

            try
            {
                using (FileStream stream = new FileStream(file.FullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    stream.Lock(0, 1);
                    stream.Unlock(0, 1);
                }
            }
            catch (IOException)
            {
                return true;
            }

            return false;
        }
    }
}
