/*
 * Lets callers read DataTable rows as dynamic objects whose properties are the column names, such
 * as row.Name. The query is deferred, so each row is wrapped only as the sequence is enumerated.
 */
using System.Data;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Controllers
{

    public static class DataTableExtension
    {
        public static IEnumerable<dynamic> AsDynamicEnumerable(this DataTable table)
        {
            return from row in table.AsEnumerable()
                   select new DynamicDataRow(row);
        }

        private sealed class DynamicDataRow : DynamicObject
        {
            readonly DataRow _row;

            internal DynamicDataRow(DataRow row)
            {
                this._row = row;
            }

            /// <summary>
            /// A name that is not a column returns false, which makes the dynamic binder throw. A
            /// DBNull cell comes back as null, so callers test for null instead of DBNull.
            /// </summary>
            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                bool success = this._row.Table.Columns.Contains(binder.Name);

                object t = null;
                if (success)
                {
                    t = this._row[binder.Name];
                    if (t == System.DBNull.Value)
                    {
                        t = null;
                    }
                }

                result = success ? t : null;

                return success;
            }

            /// <summary>
            /// Reports the table's column names as the dynamic member names of every row.
            /// </summary>
            public override IEnumerable<string> GetDynamicMemberNames()
            {
                foreach (DataColumn column in this._row.Table.Columns)
                {
                    yield return column.ColumnName;
                }
            }
        }
    }

}
