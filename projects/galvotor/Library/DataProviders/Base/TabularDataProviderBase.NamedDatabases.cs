/*
 * Builds database entries from a caller-supplied list of names instead of querying the source.
 * Each yielded database gets its name as both display and technical name, a schemas sequence from
 * GetSchemas, and a back-reference to this provider. Names are not checked, so duplicates yield
 * duplicate entries.
 */
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Base
{
    public abstract partial class TabularDataProviderBase : BaseDataProvider, IDataProvider
    {
        public IEnumerable<IDataProviderDatabase> GetDatabases(IEnumerable<string> databaseNames)
        {

            foreach (var dbName in databaseNames)
            {
                var database = new DataProviderDatabase()
                {
                    Name = dbName,
                    TechnicalName = dbName
                };
                database.Schemas = GetSchemas(database);
                database.DataProvider = this;

                yield return database;
            }
        }
    }
}
