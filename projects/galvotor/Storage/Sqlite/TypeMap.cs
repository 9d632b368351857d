/*
 * Maps CLR types to the DbType and the SQLite column type expression used for each. The
 * constructor fills the dictionary with fixed entries for strings, numbers, byte arrays, dates,
 * booleans, GUIDs and enums, plus the nullable forms of the value types, so every lookup is a
 * plain dictionary lookup.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
namespace galvotor.Storage.Sqlite
{
    /// <summary>
    /// Keys match exact Type objects, so a concrete enum such as DayOfWeek misses the typeof(Enum)
    /// entry, and nullables need separate keys for the same reason.
    /// </summary>
    public class TypeMap : Dictionary<Type, TypeMap.SqliteTypeDefinition>
    {
        /// <summary>
        /// Types with no entry here, such as uint, char or TimeSpan, make the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public TypeMap()
        {
            this.Add(typeof(string), new SqliteTypeDefinition(DbType.String, "TEXT"));
            // Every integer width, byte included, maps to DbType.Int64 and INTEGER, SQLite's
            // single 64-bit integer storage class.
            this.Add(typeof(short), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(int), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(long), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(byte), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(byte[]), new SqliteTypeDefinition(DbType.Binary, "BLOB"));
            // float, double and decimal all share DbType.Decimal and the REAL column type.
            this.Add(typeof(float), new SqliteTypeDefinition(DbType.Decimal, "REAL"));
            this.Add(typeof(double), new SqliteTypeDefinition(DbType.Decimal, "REAL"));
            this.Add(typeof(decimal), new SqliteTypeDefinition(DbType.Decimal, "REAL"));
            // Both date types use a DATETIME column but keep distinct DbType values.
            this.Add(typeof(DateTime), new SqliteTypeDefinition(DbType.DateTime, "DATETIME"));
            this.Add(typeof(DateTimeOffset), new SqliteTypeDefinition(DbType.DateTimeOffset, "DATETIME"));
            this.Add(typeof(bool), new SqliteTypeDefinition(DbType.Boolean, "BOOLEAN"));
            this.Add(typeof(Enum), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(Guid), new SqliteTypeDefinition(DbType.Guid, "TEXT"));
            // Each nullable entry repeats the mapping of its underlying value type.
            this.Add(typeof(short?), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(int?), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(long?), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(byte?), new SqliteTypeDefinition(DbType.Int64, "INTEGER"));
            this.Add(typeof(float?), new SqliteTypeDefinition(DbType.Decimal, "REAL"));
            this.Add(typeof(double?), new SqliteTypeDefinition(DbType.Decimal, "REAL"));
            this.Add(typeof(decimal?), new SqliteTypeDefinition(DbType.Decimal, "REAL"));
            this.Add(typeof(DateTime?), new SqliteTypeDefinition(DbType.DateTime, "DATETIME"));
            this.Add(typeof(DateTimeOffset?), new SqliteTypeDefinition(DbType.DateTimeOffset, "DATETIME"));
            this.Add(typeof(bool?), new SqliteTypeDefinition(DbType.Boolean, "BOOLEAN"));
            this.Add(typeof(Guid?), new SqliteTypeDefinition(DbType.Guid, "TEXT"));
        }

        /// <summary>
        /// Holds one mapping pair, set once in the constructor and exposed read-only.
        /// </summary>
        public class SqliteTypeDefinition
        {
            private DbType dbType;
            private string sqlTypeExpression;

            public SqliteTypeDefinition(DbType dbType, string sqlTypeExpression)
            {
                this.dbType = dbType;
                this.sqlTypeExpression = sqlTypeExpression;
            }

            public DbType DbType => dbType;

            public string SqlTypeExpression => sqlTypeExpression;
        }
    }
}
