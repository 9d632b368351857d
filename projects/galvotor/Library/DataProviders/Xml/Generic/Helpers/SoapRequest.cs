namespace galvotor.Library.DataProviders.Xml.Generic.Helpers
{
    /// <summary>
    /// A SOAP call as a download definition describes it: the operation (SOAP action), the body and
    /// the title of the files it yields; IsSearch marks a search whose answer is paged.
    /// </summary>
    public class SoapRequest
    {
        public string SoapAction { get; set; }
        public string RequestBody { get; set; }
        public bool IsSearch { get; set; }
        public string FileTitle { get; set; }
    }
}
