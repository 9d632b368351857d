/*
 * Document metadata plus the document content exposed as a Stream.
 */
using System.IO;

namespace galvotor.OffSite.Objects.DataTransfer
{
    public class dtoOffSiteDocumentWithDataAsStream : dtoOffSiteDocumentMetaData
    {
        public Stream Data { get; set; }
    }
}
