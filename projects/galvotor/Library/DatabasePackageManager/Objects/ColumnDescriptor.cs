/*
 * Holds one column's metadata for the .info entry: its names, its type as a fully qualified name
 * string, and its ordinal, exposed as plain properties with no validation.
 */
namespace galvotor.Library.DatabasePackageManager.Objects
{
    public class ColumnDescriptor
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

        string _typeDescriptor;

        public string TypeDescriptor
        {
            get { return _typeDescriptor; }
            set { _typeDescriptor = value; }
        }

        int _ordinal;

        /// <summary>
        /// This value is copied from the source column; HandleTable reads row values by loop index,
        /// not by this ordinal.
        /// </summary>
        public int Ordinal
        {
            get { return _ordinal; }
            set { _ordinal = value; }
        }
    }
}
