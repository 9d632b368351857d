// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Data;

namespace IQToolkit.Data.Common
{
    /// <summary>
    /// What differs between SQL dialects: how names are quoted and which column type a CLR type
    /// takes.
    /// </summary>
    public abstract class QueryLanguage
    {
        public abstract QueryTypeSystem TypeSystem { get; }

        /// <summary>
        /// "name", with embedded double quotes doubled.
        /// </summary>
        public virtual string Quote(string name)
        {
            // This stub always wraps the name in double quotes and doubles any quote inside it, so
            // Orders gives "Orders" and a"b gives "a""b"; IQToolkit's own base QueryLanguage.Quote
            // returns the name unchanged and leaves quoting to each dialect's language.
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }

    public abstract class QueryTypeSystem
    {
        public abstract QueryType GetColumnType(Type type);
    }

    public abstract class QueryType
    {
        public abstract int Length { get; }
        public abstract short Scale { get; }
    }

    public class DbQueryType : QueryType
    {
        private readonly int length;
        private readonly short scale;

        public DbQueryType(DbType dbType, int length, short scale)
        {
            DbType = dbType;
            this.length = length;
            this.scale = scale;
        }

        public DbType DbType { get; }
        public override int Length => length;
        public override short Scale => scale;
    }

    /// <summary>
    /// Maps CLR types to ADO.NET DbTypes (enums as Int64), with no length or scale.
    /// </summary>
    public class DbTypeSystem : QueryTypeSystem
    {
        public override QueryType GetColumnType(Type type)
        {
            return new DbQueryType(GetDbType(type), 0, 0);
        }

        private static DbType GetDbType(Type type)
        {
            type = TypeHelper.GetNonNullableType(type);
            if (type.IsEnum)
                return DbType.Int64;
            if (type == typeof(byte[]))
                return DbType.Binary;
            if (type == typeof(Guid))
                return DbType.Guid;
            if (type == typeof(DateTimeOffset))
                return DbType.DateTimeOffset;
            if (type == typeof(TimeSpan))
                return DbType.Time;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.SByte: return DbType.SByte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.UInt16: return DbType.UInt16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.UInt32: return DbType.UInt32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.UInt64: return DbType.UInt64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.Char:
                case TypeCode.String: return DbType.String;
                default: return DbType.Object;
            }
        }
    }
}
