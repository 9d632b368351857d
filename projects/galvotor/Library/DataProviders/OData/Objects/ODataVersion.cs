/*
 * Lists the OData protocol versions, each valued by its major number.
 */
namespace galvotor.Library.DataProviders.OData.Objects
{
    public enum ODataVersion
    {
        V3 = 3,
        V4 = 4
    }
}
