/*
 * Document metadata plus the document content given as a string.
 */
namespace galvotor.OffSite.Objects.DataTransfer
{
    public class dtoOffSiteDocumentWithDataAsFile : dtoOffSiteDocumentMetaData
    {
        public string Data { get; set; }
    }
}
