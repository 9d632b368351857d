using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Base
{
    /// <summary>
    /// Root of the browsed metadata tree. Its schemas point back to it through Database.
    /// </summary>
    public class DataProviderDatabase : IDataProviderDatabase
    {
        #region IDataProviderDatabase Members

        private string _name;

        /// <summary>
        /// name of the database
        /// </summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        private string _technicalName;

        /// <summary>
        /// technical name
        /// </summary>
        public string TechnicalName
        {
            set { _technicalName = value; }
            get { return _technicalName; }
        }

        private IEnumerable<IDataProviderSchema> _schemas;

        /// <summary>
        /// the list of schema for this database
        /// </summary>
        public IEnumerable<IDataProviderSchema> Schemas
        {
            // This may hold a lazy sequence, so each enumeration may query the source again.
            set { _schemas = value; }
            get { return _schemas; }
        }



        private IDataProvider _dataProvider;

        /// <summary>
        /// data provider. Returns the data provider that created this data item
        /// </summary>
        public IDataProvider DataProvider
        {
            set { _dataProvider = value; }
            get { return _dataProvider; }
        }

        #endregion

       
    }
}
