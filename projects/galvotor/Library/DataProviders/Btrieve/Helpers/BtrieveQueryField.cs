/*
 * Holds one query field's alias, start, size and field type; ColumnName and FieldTypeName are
 * derived from these on each read.
 */
using System;
using galvotor.Library.DataProviders.Btrieve.Objects;

namespace galvotor.Library.DataProviders.Btrieve.Helpers
{
    public class BtrieveQueryField
    {
        public BtrieveQueryField()
        {
            // default
        }
        public BtrieveQueryField(string queryFieldType, string fieldAlias, int start, int length)
        {
            FieldAlias = fieldAlias;
            // The type string is converted to the enum once, here; FieldTypeName later converts
            // the enum back to a name.
            FieldType = DataTypeConversionHelper.GetBtrieveFieldTypeFromQueryType(queryFieldType);
            FieldStart = start;
            FieldSize = length;
        }

        public string ColumnName
        {
            get
            {
                // A null alias reads as an empty string, so ColumnName, which GetColumns uses as
                // the column name, is never null.
                if (FieldAlias == null)
                    return String.Empty;
                else
                    return FieldAlias;
            }
        }

        string _fieldAlias;
        public string FieldAlias
        {
            get { return _fieldAlias; }
            set { _fieldAlias = value; }
        }

        int _fieldStart;
        public int FieldStart
        {
            get { return _fieldStart; }
            set { _fieldStart = value; }
        }

        int _fieldSize;
        public int FieldSize
        {
            get { return _fieldSize; }
            set { _fieldSize = value; }
        }

        FieldDataTypeEnum _fieldType;
        public FieldDataTypeEnum FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        public string FieldTypeName
        {
            get
            {
                return DataTypeConversionHelper.GetBtrieveFieldTypeNameFromQueryType(FieldType);
            }
            // Assignments are discarded, so the name always follows FieldType.
            set
            {
                // nothing
            }
        }
    }

}
