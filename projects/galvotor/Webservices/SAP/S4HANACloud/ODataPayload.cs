/*
 * Payload of a reply: the inline total count plus that page's result entries.
 */
namespace galvotor.Webservices.SAP.S4HANACloud
{
    public class ODataPayload
    {
        public int __count { get; set; }
        public Result[] results { get; set; }
    }
}
