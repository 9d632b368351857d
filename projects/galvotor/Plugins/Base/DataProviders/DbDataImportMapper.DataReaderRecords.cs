/*
 * Turns each row of a data reader into a new TRecord by running every stored assignment expression
 * on the record and the reader. Records are yielded one at a time as the caller enumerates.
 */
using System.Collections.Generic;
using System.Data;
using galvotor.Library.Compilation.Helpers;

namespace galvotor.Plugins.Base.DataProviders
{
    public partial class DbDataImportMapper<T>: IDbDataImportMapper<T>
        where T : new()
    {
        private IEnumerable<object> GetDataFromDataReaderGeneric<TRecord>(IDataReader dataReader)
            where TRecord : T, new()
        {
            // The iterator takes ownership of the reader and disposes it when enumeration ends or
            // the enumerator is disposed. Nothing runs, not even this using, until enumeration
            // starts.
            using (var reader = dataReader)
            {
                while (reader.Read())
                {
                    var record = new TRecord();

                    // Invoke every property assignment expression
                    foreach (var propertyExpressionHolder in _AssignmentExpressions)
                    {
                        ((ImportAssignmentCompilationHolder<TRecord>)propertyExpressionHolder).Expression(record, reader);
                    }

                    yield return record;
                }
            }
        }
    }
}
