/*
 * Lazily yields, for each data reader column in order, a tuple of its name, its field type and its
 * zero-based ordinal.
 */
using System.Collections.Generic;
using System.Data;

namespace galvotor.Library.Compilation.Helpers
{
    public static partial class DataReaderHelper
    {
        public static IEnumerable<System.Tuple<string, System.Type, int>> GetFieldsDefinition(IDataReader dataReader) {
            Dictionary<string, System.Type> nameTypes = new Dictionary<string, System.Type>();
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                string dbFieldName = DataReaderHelper.GetFieldNameFromOrdinal(dataReader, i);
                System.Type fieldType = dataReader.GetFieldType(i);
                // As an iterator, nothing is read until the caller enumerates, so the reader must
                // still be open then.
                yield return new System.Tuple<string, System.Type, int>(dbFieldName, fieldType, i);
            }
        }
    }
}
