/*
 * Lists all table names in the SQLite database by querying sqlite_master, yielding each one lazily
 * so the query runs only when enumeration begins.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
namespace galvotor.Storage.Sqlite
{
    public enum SQLCommandTypeEnum
    {
        Insert = 0,
        InsertOrReplace = 1
    }

    public partial class Database : IStorage, IDisposable
    {
        public IEnumerable<string> AllTableNames
        {
            get
            {
                var tables = this.ExecuteQuery("SELECT name FROM sqlite_master WHERE type='table';");
                try
                {
                    while (tables.Read())
                        yield return tables.GetString(0);
                }
                finally
                {
                    // Runs when the loop ends or when a caller stops early and disposes the
                    // enumerator, so the connection closes either way.
                    this.CloseConnection();
                }
                tables = null;
            }
        }
    }
}
