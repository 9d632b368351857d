using System.Collections.Generic;
using System.Threading.Tasks;
using Simple.OData.Client;

namespace galvotor.Library.DataProviders.OData
{
    public static class ODataClientExtensions
    {
        /// <summary>
        /// The entries for a command text (entity set and query options, relative to the
        /// service address) as name/value dictionaries.
        /// </summary>
        public static Task<IEnumerable<IDictionary<string, object>>> FindEntriesAsyncOLD(this ODataClient client, string commandText)
        {
            return client.FindEntriesAsync(commandText);
        }
    }
}
