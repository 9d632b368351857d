/*
 * Exposes an exported file's content for reading: every open path wraps FileStream in a
 * StreamReader, and in read mode FileBase points FileStream at the decompressed entry of the
 * archive. WriteToDisk copies that content to a plain file and closes the archive. Stream caches
 * FileStream on first access, and Dispose releases the reader and the stream before FileBase's own
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters {
    public class ExportedFileStreamReader : FileBase {
        private StreamReader _Reader;
        private System.IO.Stream _Stream;

        /// <summary>
        /// FileBase opens the archive read-only before this body runs, so FileStream already holds
        /// the entry content.
        /// </summary>
        public ExportedFileStreamReader(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData) : base(directory, actionData, true) {
            this.Reader = new StreamReader(this.FileStream);
        }

        public ExportedFileStreamReader() : base() {
        }

        public override void OpenFromAction(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, bool readOnly = true) {
            base.OpenFromAction(directory, actionData, readOnly);
            this.Reader = new StreamReader(this.FileStream);
        }

        public override void OpenStream(Stream fileStream) {
            base.OpenStream(fileStream);
            this.Reader = new StreamReader(this.FileStream);
        }

        public StreamReader Reader {
            get { return this._Reader; }
            set { this._Reader = value; }
        }

        public void WriteToDisk(string directory) {
            WriteToDisk(new DirectoryInfo(directory));
        }

        public void WriteToDisk(DirectoryInfo path) {
            if (!path.Exists) {
                path.Create();
            }

            // Needs ActionData, so it works only for files opened through the action;
            // FileMode.Create overwrites an existing file of that name, and copying starts at the
            // stream's current position.
            var fileStreamWrite = new FileStream(System.IO.Path.Combine(path.FullName, this.ActionData.Data.FileName), FileMode.Create);
            this.FileStream.CopyTo(fileStreamWrite, 4096);
            fileStreamWrite.Flush();
            fileStreamWrite.Close();
            fileStreamWrite.Dispose();
            fileStreamWrite = null;

            this.Close();
        }

        public Stream Stream {
            get {
                if (this._Stream == null) {
                    this._Stream = this.FileStream;
                }
                return _Stream;
            }
        }

        public override void Dispose() {
            if (this.Reader != null) {
                this.Reader.Dispose();
            }

            if (this.Stream != null) {
                this._Stream.Dispose();
            }

            base.Dispose();
        }
    }
}
