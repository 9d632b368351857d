namespace galvotor.Plugins.Base.FileReaders
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using galvotor.Library.FileHandlers;
    using galvotor.OffSite.Objects.ActionDataClasses.Helpers;

    public partial class ExportObjectFileReader<T> : IDisposable
    {
        private Stream fileStream;
        private System.Xml.Serialization.XmlSerializer exportObjectHolderXmlSerializer;

        /// <summary>
        /// Reads the records of an export-object file (an "Objects" element with one
        /// ExportObjectHolder per record, as ExportObjectFileWriter writes it) from the stream.
        /// </summary>
        public ExportObjectFileReader( Stream s )
        {
            this.fileStream = s;
        }

        private System.Xml.Serialization.XmlSerializer GetExportObjectHolderXmlSerializer()
        {
            return this.exportObjectHolderXmlSerializer ?? ( this.exportObjectHolderXmlSerializer = new System.Xml.Serialization.XmlSerializer( typeof( ExportObjectHolder ) ) );
        }

        /// <summary>
        /// Closes the stream handed in.
        /// </summary>
        public void Dispose()
        {
            if( this.fileStream != null )
            {
                this.fileStream.Close();
                this.fileStream.Dispose();
            }
        }

        /// <summary>
        /// Iterator method: nothing runs, including the rewind, until enumeration starts, and each
        /// new enumeration rewinds and re-reads the whole stream.
        /// </summary>
        public IEnumerable<T> Elements()
        {
            try
            {
                // Rewinding is best effort; a non-seekable or disposed stream is read from
                // wherever it currently stands.
                if( this.fileStream.CanSeek )
                {
                    this.fileStream.Position = 0;
                }
            }
            catch
            {
            }

            using( XmlReader reader = XmlReader.Create( this.fileStream ) )
            {
                // Skips the declaration and wrapper nodes up to the first holder element; on a
                // file without one, Read returns false and the loop below yields nothing.
                while( reader.NodeType != XmlNodeType.Element || reader.Name != "ExportObjectHolder" )
                {
                    if( !reader.Read() )
                    {
                        break;
                    }
                }

                while( !reader.EOF && reader.NodeType == XmlNodeType.Element && reader.Name == "ExportObjectHolder" )
                {
                    // Deserialize consumes the whole holder element and leaves the reader on the
                    // next node; MoveToContent skips whitespace, so the loop ends at the first
                    // content node that is not a sibling holder.
                    var holder = (ExportObjectHolder)this.GetExportObjectHolderXmlSerializer().Deserialize( reader );
                    reader.MoveToContent();
                    yield return JsonObjectHandler.DeserializeFromJson<T>( holder.D );
                }
            }
        }
    }
}
