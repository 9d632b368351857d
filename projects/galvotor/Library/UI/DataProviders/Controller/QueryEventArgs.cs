/*
 * Immutable event data pairing a data provider with query text, which is empty when a whole
 * provider, not a table, is requested.
 */
using galvotor.Library.DataProviders;

namespace galvotor.Library.UI.DataProviders.Controller
{
    public class QueryEventArgs
    {
        IDataProvider dataProvider;
        string query;
        
        public QueryEventArgs(IDataProvider dataProvider, string query)
        {
            this.dataProvider = dataProvider;
            this.query = query;
        }
        
        public IDataProvider DataProvider => dataProvider;
        public string Query => query;
    }
}
