namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
    /// <summary>
    /// One organisation the token gives access to; the lower-case names are the JSON names.
    /// </summary>
    public class Tenant
    {
        public string tenantId { get; set; }
        public string tenantName { get; set; }
    }
}
