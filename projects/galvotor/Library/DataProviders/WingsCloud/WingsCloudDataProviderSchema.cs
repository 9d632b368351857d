using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.WingsCloud
{
    /// <summary>
    /// Empty schemaclass, because we don't have multi schema database thingy.
    /// </summary>
    public class WingsCloudDataProviderSchema : IDataProviderSchema
    {
        private string schemaName;
        private List<IDataProviderTable> tables;
        IDataProviderDatabase database;
        /// <summary>
        /// Name of the schema
        /// </summary>
        public string Name { get => schemaName; set => schemaName = value; }
        /// <summary>
        /// List of tables.
        /// </summary>
        public IEnumerable<IDataProviderTable> Tables { get { tables = new List<IDataProviderTable>(); return tables; } set => throw new NotImplementedException(); }
        /// <summary>
        /// List of views
        /// </summary>
        public IEnumerable<IDataProviderView> Views { get { return new List<IDataProviderView>(); } set => throw new NotImplementedException(); }
        /// <summary>
        /// Parent database
        /// </summary>
        public IDataProviderDatabase Database { get => database; set => database = value; }
        /// <summary>
        /// Technical name is not supported
        /// </summary>
        public string TechnicalName => throw new NotImplementedException();
    }
}
