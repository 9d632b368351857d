using System.IO;
using Ionic.Zip;

namespace galvotor.Library.Encryption
{
    /// <summary>
    /// Writes a password-protected zip file entry by entry: AddFile starts an entry and returns
    /// the stream to write it to, FlushFileStream ends the write, Close completes the archive.
    /// Entries are written one after another, so an entry must be complete before the next
    /// AddFile.
    /// </summary>
    public class EncryptedZipHandler
    {
        private ZipOutputStream _zipStream;

        /// <summary>
        /// Creates (or overwrites) the archive file. Entries are encrypted with AES-256, or with
        /// the classic zip encryption when weakEncryption is set.
        /// </summary>
        public EncryptedZipHandler(FileInfo file, string password, bool weakEncryption)
        {
            var fileStream = new FileStream(file.FullName, FileMode.Create, FileAccess.Write, FileShare.None);
            _zipStream = new ZipOutputStream(fileStream, false);
            _zipStream.Password = password;
            _zipStream.Encryption = weakEncryption ? EncryptionAlgorithm.PkzipWeak : EncryptionAlgorithm.WinZipAes256;
        }

        /// <summary>
        /// Starts a new entry with the given name and returns the stream its content is written to.
        /// </summary>
        public Stream AddFile(string fileName)
        {
            _zipStream.PutNextEntry(fileName);
            return _zipStream;
        }

        /// <summary>
        /// Flushes what was written to the entry's stream.
        /// </summary>
        public void FlushFileStream(Stream stream)
        {
            stream.Flush();
        }

        /// <summary>
        /// Completes the archive and closes its file; later calls do nothing.
        /// </summary>
        public void Close()
        {
            if (_zipStream != null)
            {
                _zipStream.Dispose();
                _zipStream = null;
            }
        }
    }
}
