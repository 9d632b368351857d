/*
 * Builds SQLite connection strings from database file paths and supplies an entity provider whose
 * executor turns each query command into a prepared SQLiteCommand on the provider's connection.
 * New wraps another connection with the same kind of provider, and CreateExecutor installs the
 * nested executor. In GetCommand, the command text is set, parameters are filled through the base
 * executor, the command is prepared, and then it is enlisted in the provider's current transaction
 * if there is one.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using IQToolkit.Data.Common;

namespace IQToolkit.Data.SQLite
{
    public class SQLiteQueryProvider : DbEntityProvider
    {
        Dictionary<QueryCommand,SQLiteCommand> commands = new Dictionary<QueryCommand, SQLiteCommand>();
        public SQLiteQueryProvider(SQLiteConnection connection, QueryMapping mapping, QueryPolicy policy)
            : base(connection, SQLiteLanguage.Default, mapping, policy)
        {
        }

        /// <summary>
        /// Path.GetFullPath resolves a relative name against the current working directory. Pooling
        /// is on, and FailIfMissing=true makes opening fail when the file does not exist.
        /// </summary>
        public static string GetConnectionString(string databaseFile)
        {
            databaseFile = System.IO.Path.GetFullPath(databaseFile);
            return string.Format("Data Source={0};Pooling=true;FailIfMissing=true", databaseFile);
        }
        /// <summary>
        /// The password is inserted into the connection string as given.
        /// </summary>
        public static string GetConnectionString(string databaseFile,string password)
        {
            databaseFile = System.IO.Path.GetFullPath(databaseFile);
            return string.Format("Data Source={0};Pooling=true;FailIfMissing=true;password={1}", databaseFile, password);
        }
        /// <summary>
        /// bool.TrueString and bool.FalseString write "True" or "False" into the FailIfMissing
        /// setting.
        /// </summary>
        public static string GetConnectionString(string databaseFile, bool failIfMissing)
        {
            databaseFile = System.IO.Path.GetFullPath(databaseFile);
            return string.Format("Data Source={0};Pooling=true;FailIfMissing={1}", databaseFile, failIfMissing?bool.TrueString:bool.FalseString);
        }
        /// <summary>
        /// Placeholder {2} is failIfMissing and {1} is the password, so the argument order differs
        /// from the order in the string.
        /// </summary>
        public static string GetConnectionString(string databaseFile, string password,bool failIfMissing)
        {
            databaseFile = System.IO.Path.GetFullPath(databaseFile);
            return string.Format("Data Source={0};Pooling=true;FailIfMissing={2};password={1}", databaseFile, password, failIfMissing ? bool.TrueString : bool.FalseString);
        }

        /// <summary>
        /// The cast throws InvalidCastException unless the connection is a SQLiteConnection.
        /// </summary>
        public override DbEntityProvider New(DbConnection connection, QueryMapping mapping, QueryPolicy policy)
        {
            return new SQLiteQueryProvider((SQLiteConnection)connection, mapping, policy);
        }

        protected override QueryExecutor CreateExecutor()
        {
            return new SQLiteQueryExecutor(this);
        }

        private sealed class SQLiteQueryExecutor : DbEntityProvider.Executor
        {
            SQLiteQueryProvider sqLiteQueryProvider;
            public SQLiteQueryExecutor(SQLiteQueryProvider provider) : base(provider)
            {
                this.sqLiteQueryProvider = provider;
            }
            /// <summary>
            /// The transaction is attached after Prepare, and only when the provider currently has
            /// one; otherwise the command runs outside any transaction.
            /// </summary>
            public override DbCommand GetCommand(QueryCommand query, object[] paramValues)
            {
                SQLiteCommand command = (SQLiteCommand)this.sqLiteQueryProvider.Connection.CreateCommand();
                command.CommandText = query.CommandText;
                this.SetParameterValues(query, command, paramValues);
                command.Prepare();
                if (this.sqLiteQueryProvider.Transaction != null)
                {
                    command.Transaction = (SQLiteTransaction)this.sqLiteQueryProvider.Transaction;
                }
                return command;
            }
            protected override void AddParameter(DbCommand command, QueryParameter parameter, object value)
            {
                // A parameter without an explicit query type gets one from the language's type
                // system, mapped from its CLR type.
                IQToolkit.Data.Common.QueryType queryType = parameter.QueryType;
                if (queryType == null)
                {
                    queryType = this.sqLiteQueryProvider.Language.TypeSystem.GetColumnType(parameter.Type);
                }
                // The cast requires the type system to return a DbQueryType. Size follows a
                // precedence: a nonzero Length wins, then a nonzero Scale, and otherwise it stays
                // as Add set it. For example, Length 0 and Scale 2 gives Size 2.
                System.Data.SQLite.SQLiteParameter sqliteParameter = ((SQLiteCommand)command).Parameters.Add(parameter.Name, ((DbQueryType)queryType).DbType, queryType.Length);
                if (queryType.Length != 0)
                {
                    sqliteParameter.Size = queryType.Length;
                }
                else if (queryType.Scale != 0)
                {
                    sqliteParameter.Size = queryType.Scale;
                }
                // A null value is sent as DBNull.Value.
                sqliteParameter.Value = (value ?? System.DBNull.Value);
            }
        }
    }
}
