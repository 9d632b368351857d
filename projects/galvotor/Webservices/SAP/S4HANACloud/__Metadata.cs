/*
 * Entry metadata as sent in OData JSON: id, uri and type.
 */
namespace galvotor.Webservices.SAP.S4HANACloud
{
    public class __Metadata
    {
        public string id { get; set; }
        public string uri { get; set; }
        public string type { get; set; }
    }
}
