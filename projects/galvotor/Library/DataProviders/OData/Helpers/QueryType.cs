using System.Linq;

namespace galvotor.Library.DataProviders.OData.Helpers
{
    /// <summary>
    /// Datentyp des Strings wo in ConnectionString:select=,from=,filter= angegeben wurde
    /// </summary>
    public enum QueryType
    {
        /// <summary>
        /// Normales SQL
        /// </summary>
        SQL,
        /// <summary>
        /// ODataV4 Notierung
        /// </summary>
        OData
    }
}
