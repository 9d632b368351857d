/*
 * Manages the storage behind export files, each a zip archive written with a single entry and
 * named by the action data's Id in a given directory. For writing, content goes to FileStream, by
 * default an in-memory buffer created on demand; Flush copies the new bytes into the zip entry and
 * feeds them to an MD5 hash, and FlushAndClose stores that hash in the action data before closing.
 * For reading, the archive is opened with a password derived from its file name, falling back to
 * none, and FileStream becomes the entry's decompressed reader. A stream passed in through the
 * constructor or OpenStream is never flushed into an archive or closed here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Ionic.Zip;
using Ionic.Zlib;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters {
    public abstract class FileBase : IDisposable {

        private IActionDataHolder<ActionDataFileClass> _ActionData;
        private DirectoryInfo _Directory;
        private FileInfo _FileInfoOutput;
        private ZipFile _ZipFileRead;
        private ZipEntry _ZipEntryRead;
        private Stream _ZipStreamWrite;
        private FileStream _FileStreamWrite;
        protected Stream _FileStream;

        /// <summary>
        /// Set when FileStream created the MemoryStream itself; Flush then empties it after each
        /// copy and hashes the bytes as they pass, because the full content never stays in memory.
        /// </summary>
        private bool _CreatedInstanceForFileStream = false;
        /// <summary>
        /// Marks a caller-supplied stream; Flush and Close skip all their work while it is set.
        /// </summary>
        private bool _FileStreamWasInjected = false;
        private bool _IsNewFile;
        private bool _ReadOnly;
        /// <summary>
        /// Offset in FileStream of the first byte not yet copied into the zip entry.
        /// </summary>
        private long _FilePositionForFlush;
        /// <summary>
        /// Accumulates MD5 over every flushed block, so the hash covers all content even though the
        /// buffer is cleared between flushes.
        /// </summary>
        private MD5 _WrittenContentHash;

        /// <summary>
        /// Shared with derived writers, which test attribute types against these interfaces.
        /// </summary>
        protected static Type _IValidationAttributeType = typeof(Library.Attributes.Interfaces.IValidationAttribute);
        protected static Type _IFormattingAttributeType = typeof(Library.Attributes.Interfaces.IFormattingAttribute);

        internal List<AttributeCompilationHolder> _AttributeCompilationHolder = new List<AttributeCompilationHolder>();

        /// <summary>
        /// Opens at once and throws if the file's existence does not match the mode.
        /// </summary>
        public FileBase(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, bool readOnly = true) {
            this.OpenFromAction(directory, actionData, readOnly);
        }

        public FileBase(Stream fileStream) {
            this._FileStream = fileStream;
            this._FileStreamWasInjected = true;
        }

        public FileBase() {
        }

        public void ClearAttributeCompilations() {
            this._AttributeCompilationHolder.Clear();
        }

        public IActionDataHolder<ActionDataFileClass> ActionData {
            get { return this._ActionData; }
        }

        public Stream FileStream {
            get {
                if (this._FileStream == null) {
                    this._FileStream = new MemoryStream();
                    _CreatedInstanceForFileStream = true;
                }

                return this._FileStream;
            }
            set { this._FileStream = value; }
        }

        public virtual void OpenFromAction(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, bool readOnly = true) {
            this._Directory = directory;
            this._ActionData = actionData;
            this._ReadOnly = readOnly;

            // The archive file is named by Id with no extension, while the entry inside it uses
            // Data.FileName.
            this._FileInfoOutput = new FileInfo(Path.Combine(_Directory.FullName, this._ActionData.Id));
            // Captured before opening: write mode requires a new file and read mode an existing
            // one.
            this._IsNewFile = !_FileInfoOutput.Exists;

            this.OpenFileOrCreateNew();
        }

        public virtual void OpenStream(Stream fileStream) {
            this._FileStream = fileStream;
            this._FileStreamWasInjected = true;
        }

        public virtual Library.Attributes.BaseResultInfoWrapper WriteObject<T>(T source, Library.Export.AttributeHandler attributeHandler) {
            return new Library.Attributes.BaseResultInfoWrapper();
        }

        public virtual Library.Attributes.BaseResultInfoWrapper WriteObjectParsed<T>(T source, Library.Export.AttributeHandler attributeHandler) {
            return new Library.Attributes.BaseResultInfoWrapper();
        }

        /// <summary>
        /// Derives the archive password from the file name through PasswordHasher, so it changes
        /// with the name; read and write use the same derivation.
        /// </summary>
        private string CreateDefaultFilePassword() {
            var PASSWORD = "U13lZE2sn3YZPzoArQGoeniRHRVfWmTjHU1Q7seU2MvFi6oFoQ49HQF2rBUXCTHIj1qt67f2j6DRvkYFadYGqK";
            return Library.Encryption.PasswordHasher.GetHashString(_FileInfoOutput.Name, PASSWORD);
        }

        private void OpenFileOrCreateNew() {
            if (_ReadOnly) {
                CreateForRead(CreateDefaultFilePassword());
            } else {
                CreateForWrite();
            }
        }

        private void CreateForWrite() {
            if (!_IsNewFile) {
                // Existing archives are never overwritten.
                throw new Exception(string.Format("File {0} already exists and should not be overwritten during writing", _FileInfoOutput.FullName));
            }
            _FileStreamWrite = new FileStream(this._FileInfoOutput.FullName, FileMode.OpenOrCreate);
            this._ZipStreamWrite = new ZipOutputStream(_FileStreamWrite);
            ((ZipOutputStream)this._ZipStreamWrite).Password = this.CreateDefaultFilePassword();
            // The DoNotUseEncryption setting clears the password again, producing an unencrypted
            // archive.
            if (Library.OffSiteEnvironment.GalvotorSettings.DoNotUseEncryption) {
                ((ZipOutputStream)this._ZipStreamWrite).Password = null;
            }

            ((ZipOutputStream)this._ZipStreamWrite).CompressionLevel = CompressionLevel.Level3;
            if (_IsNewFile) {
                // Opens the one entry, named after Data.FileName, that Flush then writes into.
                this._ZipEntryRead = ((ZipOutputStream)this._ZipStreamWrite).PutNextEntry(this._ActionData.Data.FileName);
            }
        }

        private void CreateForRead(string password) {
            _FileStreamWrite = new FileStream(_FileInfoOutput.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            if (_IsNewFile) {
                throw new Exception(string.Format("File {0} does not exist in order to read it", _FileInfoOutput.FullName));
            }

            this._ZipFileRead = Ionic.Zip.ZipFile.Read(_FileStreamWrite);
            this._ZipFileRead.Password = password;

            try {
                // Leaves the last entry in _ZipEntryRead; archives written by this class hold one
                // entry.
                foreach (var entryInZip in this._ZipFileRead) {
                    this._ZipEntryRead = entryInZip;
                }

            } catch (Exception) {
                // If enumeration fails while a password is set, the archive is closed and reopened
                // with no password; the null call cannot retry again, so the recursion goes only
                // one level deep.
                if (password != null) {
                    Close();
                    CreateForRead(null);
                }
            }

            if (!string.IsNullOrEmpty(password)) {
                this._FileStream = this._ZipEntryRead.OpenReader(password);
            } else {
                this._FileStream = this._ZipEntryRead.OpenReader();
            }

            // Rewinding is attempted only where the reader allows it, and any failure is ignored.
            try {
                if (this._FileStream.CanSeek) {
                    this._FileStream.Position = 0;
                }
            } catch {
                //Do nothing
            }
        }

        /// <summary>
        /// Worked example: a buffer at position 10000 with nothing flushed yet is copied in chunks
        /// of 4096, 4096 and 1808 bytes; an owned MemoryStream is then emptied and the mark reset
        /// to 0, otherwise the mark moves to 10000 so the next call copies only later bytes.
        /// </summary>
        protected void Flush() {
            if (!this._FileStreamWasInjected && (_FileStream != null)) {
                var currentStreamPos = this._FileStream.Position;
                this._FileStream.Position = this._FilePositionForFlush;

                long readBytes = currentStreamPos - this._FilePositionForFlush;
                int nread = 0;
                while (readBytes > 0) {
                    if (readBytes > 4096) {
                        nread = 4096;
                    } else {
                        nread = (int)readBytes;
                    }
                    byte[] swap = new byte[nread];
                    this._FileStream.Read(swap, 0, nread);
                    this._ZipStreamWrite.Write(swap, 0, nread);
                    if (_CreatedInstanceForFileStream) {
                        if (this._WrittenContentHash == null) {
                            this._WrittenContentHash = MD5.Create();
                        }
                        this._WrittenContentHash.TransformBlock(swap, 0, nread, null, 0);
                    }
                    readBytes -= nread;
                }

                if (_CreatedInstanceForFileStream) {
                    ((MemoryStream)this._FileStream).Position = 0;
                    ((MemoryStream)this._FileStream).SetLength(0);
                    this._FilePositionForFlush = 0;
                } else {
                    this._FilePositionForFlush = currentStreamPos;
                }
            }
        }

        /// <summary>
        /// Hashes only the uncompressed content written by this instance; the 16-byte MD5 result is
        /// stored as 24 Base64 characters.
        /// </summary>
        public virtual void FlushAndClose() {
            this.Flush();
            if (!_ReadOnly) {
                if (!_FileStreamWasInjected && this._FileStream != null) {
                    if (_CreatedInstanceForFileStream) {
                        if (this._WrittenContentHash == null) {
                            this._WrittenContentHash = MD5.Create();
                        }
                        this._WrittenContentHash.TransformFinalBlock(new byte[0], 0, 0);
                        this._ActionData.Data.Hash = Convert.ToBase64String(this._WrittenContentHash.Hash);
                        this._WrittenContentHash.Clear();
                        this._WrittenContentHash = null;
                    } else {
                        // Without an owned buffer the whole stream is hashed from the start and
                        // then rewound.
                        this._FileStream.Position = 0;
                        this._ActionData.Data.Hash = this.GetMD5Hash(this._FileStream);
                        this._FileStream.Position = 0;
                    }
                }
            }
            Close();
        }

        /// <summary>
        /// Releases in order: archive reader, entry reference, zip output stream, the file on disk
        /// and the content stream; nothing is released for an injected stream, which stays with its
        /// caller.
        /// </summary>
        public virtual void Close() {
            if (!this._FileStreamWasInjected) {
                if (this._ZipFileRead != null) {
                    this._ZipFileRead.Dispose();
                    this._ZipFileRead = null;
                }

                if (this._ZipEntryRead != null) {
                    this._ZipEntryRead = null;
                }

                if (this._ZipStreamWrite != null) {
                    this._ZipStreamWrite.Close();
                    this._ZipStreamWrite.Dispose();
                    this._ZipStreamWrite = null;
                }

                if (this._FileStreamWrite != null) {
                    this._FileStreamWrite.Close();
                    this._FileStreamWrite.Dispose();
                    this._FileStreamWrite = null;
                }
                if (this._FileStream != null) {
                    this._FileStream.Close();
                    this._FileStream.Dispose();
                    this._FileStream = null;
                }
            }
        }

        /// <summary>
        /// Reads _FileStream from its current position to the end; the argument FlushAndClose
        /// passes is that same stream.
        /// </summary>
        private string GetMD5Hash(Stream s) {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create()) {
                return Convert.ToBase64String(md5.ComputeHash(this._FileStream));
            }
        }

        /// <summary>
        /// Read-only instances only close; every other instance, including ones built without
        /// OpenFromAction, goes through FlushAndClose, which subclasses may extend.
        /// </summary>
        public virtual void Dispose() {
            if (this._ReadOnly) {
                this.Close();
            } else {
                this.FlushAndClose();
            }
        }
    }
}
