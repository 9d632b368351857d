/*
 * Opens files with read-write access while letting other handles only read (FileShare.Read), which
 * acts as an exclusive write lock, and wraps the stream in a FileLockHolder so that disposing it
 * releases the lock and can delete the file. Companion methods probe whether such a lock is held
 * elsewhere, and read a file's text despite another writer by opening it with FileShare.ReadWrite.
 */
using System;
using System.IO;
using System.Threading;

namespace galvotor.Library.Filesystem
{
    public static class FileLockHelper
    {
        /// <summary>
        /// repeatetively checks if the file can be locked and returns it when successful
        /// </summary>
        public static FileLockHolder WaitAndGetFileLockExclusiveWrite(FileInfo file, bool deleteFileOnDispose = false)
        {
            var holder = new FileLockHolder(file);

            // Retries every 100 ms with no limit or timeout; any exception, not only a sharing
            // conflict, counts as a failed attempt and is retried.
            while (holder.FileStream == null)
            {
                try
                {
                    holder.FileStream = new FileStream(file.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                    // Set only after the open succeeds, so a holder never carries the delete flag
                    // without a stream.
                    holder.DeleteFileOnDispose = deleteFileOnDispose;
                }
                catch
                {
                    Thread.Sleep(100);
                }
            }

            return holder;
        }

        /// <summary>
        /// returns the lock, throws when not possible
        /// </summary>
        public static FileLockHolder GetFileLockExclusiveWrite(FileInfo file, bool deleteFileOnDispose = false)
        {
            var holder = new FileLockHolder(file);

            // OpenOrCreate creates a missing file; a sharing conflict or other failure propagates
            // to the caller and no holder is returned.
            holder.FileStream = new FileStream(file.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
            holder.DeleteFileOnDispose = deleteFileOnDispose;

            return holder;
        }

        public static bool IsFileLockedForWrite(FileInfo file)
        {
            bool res = false;
            try
            {
                // A missing file reports false, and any exception from the open, including access
                // denial, reports true. The stream is closed at once, so no lock is kept.
                if (File.Exists(file.FullName))
                {
                    using (var str = new FileStream(file.FullName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                    { }
                }
            }
            catch
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Reads locked file content. Returns <b>null</b> if file doesn't exist
        /// </summary>
        /// <param name="file">File to read content for</param>
        public static string ReadLockedFileContent(FileInfo file)
        {
            string res = null;

            try
            {
                if (File.Exists(file.FullName))
                {
                    // FileShare.ReadWrite lets the read succeed while another process holds write
                    // access.
                    using (var str = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var reader = new StreamReader(str))
                    {
                        res = reader.ReadToEnd();
                    }
                }
            }
            catch
            {
                // Any read failure is reported as null, the same as a missing file.
                res = null;
            }
            return res;
        }
    }

    /// <summary>
    /// Owns the stream handed to it by FileLockHelper. Dispose releases the lock by closing that
    /// stream and, if DeleteFileOnDispose is set, deletes the file afterwards.
    /// </summary>
    public class FileLockHolder : IDisposable
    {
        private bool _deleteFileOnDispose = false;
        private FileInfo _file;
        private FileStream _fileStream;
        private string _viewportFileContent;

        public FileLockHolder(FileInfo file)
        {
            File = file;
        }

        public bool DeleteFileOnDispose { get => _deleteFileOnDispose; set => _deleteFileOnDispose = value; }

        public FileInfo File { get => _file; set => _file = value; }

        public FileStream FileStream { get => _fileStream; set => _fileStream = value; }

        public string FileContent { get => _viewportFileContent; set => _viewportFileContent = value; }

        public void Dispose()
        {
            // Without a stream nothing is deleted, even when the flag is set; all exceptions from
            // closing or deleting are swallowed.
            if (FileStream != null)
            {
                try
                {
                    FileStream.Close();
                    FileStream.Dispose();
                    if (DeleteFileOnDispose)
                    {
                        try
                        {
                            System.IO.File.Delete(File.FullName);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }
    }
}
