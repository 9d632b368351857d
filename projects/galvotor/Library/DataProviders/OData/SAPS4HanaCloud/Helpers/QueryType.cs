/*
 * Tells SQL-style command text apart from text already written as OData.
 */
namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers
{
    public enum QueryType
    {
        SQL,
        OData
    }
}
