/*
 * A plain holder for one column's name, technical name, type, ordinal and owning table or view;
 * every property stores and returns its value unchanged.
 */
using System;

namespace galvotor.Library.DataProviders.Base
{
    public class DataProviderColumn : IDataProviderColumn
    {
        private string _name;

        /// <summary>
        /// Name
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

        /// <summary>
        /// GetColumns in ADONetDataProviderBase never sets this, so columns it builds keep a null
        /// type.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// data type for column elements
        /// </summary>
        public Type DataType
        {
            set { _dataType = value; }
            get { return _dataType; }
        }

        /// <summary>
        /// GetColumns fills this by casting the row's "Ordinal" value to int, so a non-int value
        /// there throws.
        /// </summary>
        private int _ordinal;

        /// <summary>
        /// ordinal position
        /// </summary>
        public int Ordinal
        {
            set { _ordinal = value; }
            get { return _ordinal; }
        }

        /// <summary>
        /// Points back to the table or view that GetColumns was building the column for.
        /// </summary>
        private IDataProviderTableOrView _columnHolder;

        /// <summary>
        /// returns the table with this column
        /// </summary>
        public IDataProviderTableOrView ParentColumnHolder
        {
            set
            {
                _columnHolder = value;
            }
            get
            {
                return _columnHolder;
            }
        }
    }
}
