using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Base
{
    /// <summary>
    /// Common shape for tables and views. FullyQualifiedName is the bracketed name that providers
    /// compare with when resolving a select.
    /// </summary>
    public class DataProviderTableOrView : IDataProviderTableOrView
    {

        #region IDataProviderColumnHolder Members

        private string _name;

        /// <summary>
        /// name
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

        private string _fullyQualifiedName;

        /// <summary>
        /// returns the fully qualified name
        /// </summary>
        public string FullyQualifiedName
        {
            // TabularDataProviderBase.GetReader matches this value exactly against the name parsed
            // from the command.
            set { _fullyQualifiedName = value; }
            get { return _fullyQualifiedName; }

        }

        private IDataProviderSchema _parentSchema;

        /// <summary>
        /// parent schema. Returns the schema containing this table or view
        /// </summary>
        public IDataProviderSchema ParentSchema
        {
            // GetSelectStatement and GetColumns read ParentSchema.Database, so both links must be
            // set before those calls.
            set
            {
                _parentSchema = value;
            }
            get
            {
                return _parentSchema;
            }
        }

        private IEnumerable<IDataProviderColumn> _columns;

        /// <summary>
        /// returns the list of columns for this object
        /// </summary>
        public IEnumerable<IDataProviderColumn> Columns
        {
            set { _columns = value; }
            get { return _columns; }
        }
        #endregion
    }
}
