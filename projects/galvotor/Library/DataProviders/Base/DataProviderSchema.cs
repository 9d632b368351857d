using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Base
{
    /// <summary>
    /// A node in the database, schema, table or view tree. The ADO.NET base sets TechnicalName and
    /// Name to the same value.
    /// </summary>
    public class DataProviderSchema : IDataProviderSchema
    {
        #region IDataProviderSchema Members

        private string _name;

        /// <summary>
        /// name of the schema
        /// </summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        private string _technicalName;

        /// <summary>
        /// name of the schema as known by te provider
        /// </summary>
        public string TechnicalName
        {
            set { _technicalName = value; }
            get { return _technicalName; }
        }

        private IEnumerable<IDataProviderTable> _tables;

        /// <summary>
        /// tables in this schema
        /// </summary>
        public IEnumerable<IDataProviderTable> Tables
        {
            // Tables and views may be lazy sequences, and enumerating them can run queries on the
            // connection.
            get { return _tables; }
            set { _tables = value; }
        }

        private IEnumerable<IDataProviderView> _views;

        /// <summary>
        /// returns the list of views present in this schema
        /// </summary>
        public IEnumerable<IDataProviderView> Views
        {
            get { return _views; }
            set { _views = value; }
        }

        private IDataProviderDatabase _database;

        /// <summary>
        /// database containing this schema
        /// </summary>
        public IDataProviderDatabase Database
        {
            // Used by GetSelectStatement and GetColumns to reach the database name, so it must not
            // be null there.
            set
            {
                _database = value;
            }
            get
            {
                return _database;
            }
        }

        #endregion
    }
}
