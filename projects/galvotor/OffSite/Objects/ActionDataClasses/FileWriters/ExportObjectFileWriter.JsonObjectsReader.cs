/*
 * Reads a file of consecutive JSON records back as a lazy sequence of T. Each enumeration rewinds
 * the stream when it can, then deserializes one EOH envelope at a time and converts its payload to
 * T.
 */
using System.Collections.Generic;
using System.IO;
using galvotor.Library.FileHandlers;
using galvotor.OffSite.Objects.ActionDataClasses.Helpers;
using Newtonsoft.Json;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters {
    public class ExportObjectFileWriter<T> : FileBase {
        public IEnumerable<T> Objects {
            get {
                // Rewinding lets every new enumeration start again from the first record; a
                // non-seekable stream is left where it is.
                if (this.FileStream.CanSeek) {
                    this.FileStream.Position = 0L;
                }
                // Disposing the reader leaves the underlying file stream open when enumeration
                // ends.
                using (var reader = new StreamReader(this.FileStream, System.Text.Encoding.UTF8, true, 1024, true)) {
                    // Because this is an iterator, records are read only as the caller advances,
                    // until the stream is fully consumed.
                    while (this.FileStream.Position < this.FileStream.Length) {
                        var ret = (EOH)JsonFileSerializerFactory().Deserialize(this.FileStream);
                        yield return JsonObjectHandler.DeserializeFromJson<T>(ret.D);
                    }
                }
            }
        }
    }
}
