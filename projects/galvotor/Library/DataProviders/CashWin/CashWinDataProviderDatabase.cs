/*
 * Represents a CashWin database node that holds its name, its schemas and a back-reference to its
 * provider, each stored as assigned without checks.
 */
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.CashWin
{
    public class CashWinDataProviderDatabase : IDataProviderDatabase
    {

        private string name;
        private IEnumerable<IDataProviderSchema> schemas;
        private IDataProvider dataProvider;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public IEnumerable<IDataProviderSchema> Schemas
        {
            get
            {
                // On the first read with nothing assigned, this creates one
                // CashWinDataProviderSchema whose Database points back here, and later reads
                // return that same list. Assigning null clears it, so the next read builds a fresh
                // default schema.
                return schemas ?? (schemas = new List<IDataProviderSchema> { new CashWinDataProviderSchema() { Database = this } });
            }
            set
            {
                schemas = value;
            }
        }

        public IDataProvider DataProvider
        {
            get
            {
                return dataProvider;
            }
            set
            {
                dataProvider = value;
            }
        }

        public string TechnicalName
        {
            get
            {
                return Name;
            }
        }
    }
}
