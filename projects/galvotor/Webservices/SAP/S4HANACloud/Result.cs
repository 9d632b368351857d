/*
 * One result entry, which here binds only its "__metadata" object.
 */
namespace galvotor.Webservices.SAP.S4HANACloud
{
    public class Result
    {
        public __Metadata __metadata { get; set; }
    }
}
