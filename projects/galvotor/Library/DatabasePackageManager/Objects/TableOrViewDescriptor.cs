/*
 * Describes one exported table or view and is serialized as JSON next to its row data: its names,
 * schema, row count, whether it is a table, and its columns.
 */
using System.Collections.Generic;

namespace galvotor.Library.DatabasePackageManager.Objects
{
    public class TableOrViewDescriptor
    {
        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        string _technicalName;
        public string TechnicalName
        {
            get { return _technicalName; }
            set { _technicalName = value; }
        }

        string _fullyQualifiedName;
        public string FullyQualifiedName
        {
            get { return _fullyQualifiedName; }
            set { _fullyQualifiedName = value; }
        }

        string _schema;
        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }

        long _numberOfRecords;
        /// <summary>
        /// HandleTable sets this only after all rows are written, so it equals the number of
        /// serialized row arrays in the matching .dat entry.
        /// </summary>
        public long NumberOfRecords
        {
            get { return _numberOfRecords; }
            set { _numberOfRecords = value; }
        }

        bool _isTable;
        /// <summary>
        /// False for views and for any object that is not a DataProviderTable.
        /// </summary>
        public bool IsTable
        {
            get { return _isTable; }
            set { _isTable = value; }
        }

        List<ColumnDescriptor> _columns;
        public List<ColumnDescriptor> Columns
        {
            // The list is created on first read, so callers can add columns without initializing
            // it; setting null makes the next read create a new empty list.
            get { return _columns ?? (_columns = new System.Collections.Generic.List<ColumnDescriptor>()); }
            set { _columns = value; }
        }
    }
}
