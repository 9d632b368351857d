/*
 * Wraps another data reader and converts DateTime-typed fields by parsing their string form with
 * the invariant culture. GetValues sends every field through GetValue, so bulk reads get the same
 * conversion as single reads.
 */
using System.Data;
using galvotor.Library.DataReaders;
using System.Globalization;

namespace galvotor.OffSite.Tools.DataReaders
{
    public class OffSiteDbDataReaderWrapper : DataReaderWrapper
    {
        public OffSiteDbDataReaderWrapper(IDataReader dataReader) : base(dataReader)
        {
        }
        public override object GetValue(int i)
        {
            if (GetFieldType(i) == typeof(System.DateTime) && !IsDBNull(i))
            {
                // A value with fractional seconds or a 'T' separator fails this exact pattern and
                // falls back to the raw base value.
                if (System.DateTime.TryParseExact(GetString(i), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
                {
                    return result;
                }
                else
                {
                    return base.GetValue(i);
                }
            }
            else
            {
                return base.GetValue(i);
            }
        }
        public override int GetValues(object[] values)
        {
            for (int i = 0; i < this.FieldCount; i++)
            {
                // values needs at least FieldCount slots, or indexing throws; the return is
                // FieldCount whatever the array's length.
                values[i] = this.GetValue(i);
            }
            return FieldCount;
        }
    }
}
