/*
 * Document metadata plus the document content held as a byte array.
 */
namespace galvotor.OffSite.Objects.DataTransfer
{
    public class dtoOffSiteDocumentWithDataAsByteArray : dtoOffSiteDocumentMetaData
    {
        public byte[] Data { get; set; }
    }
}
