using System.Collections.Generic;

namespace galvotor.Library.DataProviders.CashWin.Objects
{
    /// <summary>
    /// A parsed select: the record type to read, the fields to return and the row limit.
    /// </summary>
    public class CashQuery
    {
        public List<CashQueryField> QueryFields { get; set; }

        public int RecordType { get; set; }

        public string RecordTypeName { get; set; }

        /// <summary>
        /// -1 or 0: no limit.
        /// </summary>
        public long MaxRows { get; set; }
    }

    /// <summary>
    /// One column of a select: name|type|offset[|default]. The offset "$N" is the number of the
    /// field in the record; the record types (#recordstart, #recordsize, #recordvalue,
    /// #recordvaluehexstring) read the whole record and need none.
    /// </summary>
    public class CashQueryField
    {
        public CashQueryField(string columnName, string fieldTypeName, string offset, string defaultValue)
        {
            ColumnName = columnName;
            FieldTypeName = fieldTypeName;
            Offset = offset;
            DefaultValue = defaultValue;
            FieldType = GetFieldType(fieldTypeName);
            int fieldNumber;
            if (offset != null && offset.StartsWith("$") && int.TryParse(offset.Substring(1), out fieldNumber))
            {
                FieldNumber = fieldNumber;
            }
        }

        public string ColumnName { get; set; }

        public string FieldTypeName { get; set; }

        public string Offset { get; set; }

        /// <summary>
        /// Text returned for a field the record does not hold; empty: the field is null.
        /// </summary>
        public string DefaultValue { get; set; }

        public CashFieldTypeEnum FieldType { get; set; }

        public int FieldNumber { get; set; }

        private static CashFieldTypeEnum GetFieldType(string fieldTypeName)
        {
            switch ((fieldTypeName ?? string.Empty).ToLower())
            {
                case "#cashyear":
                    return CashFieldTypeEnum.CashYear;
                case "#cashdate":
                    return CashFieldTypeEnum.CashDate;
                case "#cashinteger":
                case "#$278":
                    return CashFieldTypeEnum.CashInteger;
                case "#cashdecimal":
                    return CashFieldTypeEnum.CashDecimal;
                case "#cashhexstr":
                    return CashFieldTypeEnum.CashHexString;
                case "#recordvalue":
                    return CashFieldTypeEnum.RecordValue;
                case "#recordvaluehexstring":
                    return CashFieldTypeEnum.RecordBufferHexString;
                case "#recordstart":
                    return CashFieldTypeEnum.RecordStartLong;
                case "#recordsize":
                    return CashFieldTypeEnum.RecordSizeLong;
                default:
                    return CashFieldTypeEnum.CashString;
            }
        }
    }

    /// <summary>
    /// An equality filter of the where clause on one selected column.
    /// </summary>
    public class CashFilter
    {
        public string ColumnName { get; set; }

        public string Value { get; set; }

        public int ColumnIndex { get; set; }
    }
}
