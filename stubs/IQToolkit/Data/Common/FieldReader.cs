// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace IQToolkit.Data.Common
{
    /// <summary>
    /// Reads a column by name from a row and converts the stored value to a member type, the way
    /// SQLite hands values back (integers as Int64, dates as DateTime or text, Guids as text).
    /// </summary>
    internal static class FieldReader
    {
        internal static readonly MethodInfo ReadMethod = typeof(FieldReader).GetMethod(nameof(Read), BindingFlags.NonPublic | BindingFlags.Static);

        // Column name to ordinal, once per reader.
        private static readonly ConditionalWeakTable<IDataRecord, Dictionary<string, int>> ordinals = new ConditionalWeakTable<IDataRecord, Dictionary<string, int>>();

        /// <summary>
        /// The value of the named column as type; a missing column or NULL gives the type's
        /// default.
        /// </summary>
        internal static object Read(IDataRecord record, string column, Type type)
        {
            Dictionary<string, int> map = ordinals.GetValue(record, r =>
            {
                var names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < r.FieldCount; i++)
                {
                    if (!names.ContainsKey(r.GetName(i)))
                        names.Add(r.GetName(i), i);
                }
                return names;
            });
            int ordinal;
            object value = map.TryGetValue(column, out ordinal) ? record.GetValue(ordinal) : null;
            return Convert(value, type);
        }

        internal static object Convert(object value, Type type)
        {
            Type target = TypeHelper.GetNonNullableType(type);
            if (value == null || value is DBNull)
                return type.IsValueType && target == type ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return value is string name ? Enum.Parse(target, name) : Enum.ToObject(target, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (target == typeof(Guid))
                return value is byte[] bytes ? new Guid(bytes) : new Guid(value.ToString());
            if (target == typeof(DateTimeOffset))
            {
                // Stored as UTC text (galvotor.Storage.Sqlite writes "yyyy-MM-dd HH:mm:ss.fff"); read back as UTC.
                if (value is DateTime dt)
                    return new DateTimeOffset(dt.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(dt, DateTimeKind.Utc) : dt);
                return DateTimeOffset.Parse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            }
            if (target == typeof(DateTime) && value is string text)
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            if (target == typeof(TimeSpan))
                return value is string span ? TimeSpan.Parse(span, CultureInfo.InvariantCulture) : TimeSpan.FromTicks(System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (target == typeof(bool) && value is string flag)
                return flag == "1" || string.Equals(flag, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whether a value of this type fits in one column.
        /// </summary>
        internal static bool IsScalar(Type type)
        {
            type = TypeHelper.GetNonNullableType(type);
            if (type.IsEnum || type == typeof(byte[]) || type == typeof(Guid) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan))
                return true;
            TypeCode code = Type.GetTypeCode(type);
            return code != TypeCode.Object && code != TypeCode.Empty && code != TypeCode.DBNull;
        }
    }
}
