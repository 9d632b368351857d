/*
 * Root of an OData JSON reply; its payload sits under property "d".
 */
namespace galvotor.Webservices.SAP.S4HANACloud
{
    public class JSonResponse
    {
        public ODataPayload d { get; set; }
    }
}
