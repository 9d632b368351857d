/*
 * Lazily streams typed records out of export-object XML: each ExportObjectHolder element is
 * deserialized with an XmlSerializer, and its D string is JSON-decoded into T. One method opens
 * the exported file of an export object and delegates to ExportObjectFileReader. The other works
 * on an XmlReader and serializer supplied by the caller and leaves their lifetime to the caller.
 */
namespace galvotor.Plugins.Base.FileReaders
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
    using galvotor.Library.FileHandlers;
    using galvotor.OffSite.Objects.ActionDataClasses.Helpers;

    public static partial class ExportObjectProvider
    {
        public static IEnumerable<T> GetElementsFromFileSystemByExports<T>( 
            ExportObject exportObject,
            DirectoryInfo exportedFilesPath )
        {
            // Nothing is opened until enumeration starts. The stream and the reader are disposed
            // when the loop finishes or when the consumer disposes the enumerator early.
            using( var memoryFileStream = new ExportedFileStreamReader( new DirectoryInfo( exportObject.ExportPath.FullName ), exportObject.ActionData ).FileStream )
            {
                using( var exportObjectFileReader = new ExportObjectFileReader<T>( memoryFileStream ) )
                {
                    foreach( T instance in exportObjectFileReader.Elements() )
                    {
                        yield return instance;
                    }
                }
            }
        }

        /// <summary>
        /// Reads from wherever the reader currently stands and never disposes it, so the reader is
        /// left after the last holder it consumed.
        /// </summary>
        public static IEnumerable<T> GetElements<T>(
            XmlReader reader,
            XmlSerializer serializer)
        {
            // Skips forward to the first holder element. If there is none, Read returns false at
            // the end of input, EOF becomes true and the method yields nothing.
            while (reader.NodeType != XmlNodeType.Element || reader.Name != "ExportObjectHolder")
            {
                if (!reader.Read())
                {
                    break;
                }
            }

            // Stops at the first node that is not a holder, so holders must be adjacent siblings;
            // whitespace between them does not stop the loop because MoveToContent skips it.
            while (!reader.EOF && reader.NodeType == XmlNodeType.Element && reader.Name == "ExportObjectHolder")
            {
                var holder = (ExportObjectHolder)serializer.Deserialize(reader);
                reader.MoveToContent();
                // A holder is decoded only when the consumer asks for the next item, so a
                // malformed record surfaces then rather than up front.
                yield return JsonObjectHandler.DeserializeFromJson<T>(holder.D);
            }
        }
    }
}
