/*
 * Exposes an in-memory sequence of T as a forward-only, single-result IDataReader, so code that
 * consumes data readers can read objects as rows. The columns are fixed at construction: every
 * public property of T, a chosen list of properties or fields by name, or, when an empty name list
 * is passed, one unnamed column holding the item itself. Each column is a Dereferencer that turns
 * an item into a boxed value, and property and field getters are compiled expression trees cached
 * per type and member name. Read advances the enumerator and keeps the current item. Every value
 * accessor goes through GetValue, which needs an open reader and a Read that returned true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
namespace galvotor.Plugins.Base.Helpers
{
    /// <summary>
    /// The enumerator is taken once in the constructor, so a reader can walk its collection only
    /// one time and cannot be rewound.
    /// </summary>
    public class EnumerableDataReader<T> : IDataReader
    {
        /// <summary>
        /// Item returned by the last successful Read; reset to default(T) once the sequence ends or
        /// the reader is disposed.
        /// </summary>
        private T _current;
        private IEnumerator<T> _enumerator;
        /// <summary>
        /// Result of the last MoveNext; GetValue refuses to read while this is false, including
        /// before the first Read.
        /// </summary>
        private bool _hasNext;
        private bool _isClosed;
        /// <summary>
        /// Column accessors in ordinal order: the list index is the column ordinal used by every
        /// indexed method.
        /// </summary>
        private readonly List<Dereferencer> _readers = new List<Dereferencer>();
        /// <summary>
        /// A call with no names binds to the other constructor, because C# prefers the non-params
        /// form. An explicitly empty array reaches this one and yields a single unnamed column for
        /// the item itself.
        /// </summary>
        public EnumerableDataReader(IEnumerable<T> collection, params string[] fields)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            _enumerator = collection.GetEnumerator();
            if (_enumerator == null)
            {
                throw new NullReferenceException("enumerator");
            }
            Configure(fields);
        }
        /// <summary>
        /// Creates one column per public property of T, in the order reflection returns them.
        /// </summary>
        public EnumerableDataReader(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            _enumerator = collection.GetEnumerator();
            if (_enumerator == null)
            {
                throw new NullReferenceException("enumerator");
            }
            Configure();
        }
        /// <summary>
        /// Releases the enumerator and clears the current item, so later reads fail on the closed
        /// check. A second call only sets the flag again.
        /// </summary>
        public void Dispose()
        {
            if (_enumerator != null)
            {
                _enumerator.Dispose();
                _enumerator = null;
                _current = default(T);
                _hasNext = false;
            }
            _isClosed = true;
        }
        /// <summary>
        /// Only marks the reader closed; the enumerator is kept until Dispose, and Read or GetValue
        /// now throw.
        /// </summary>
        public void Close()
        {
            _isClosed = true;
        }
        public int Depth
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Builds one schema row per column. Nullable value types are reported by their underlying
        /// type with AllowDBNull true, reference types allow null, plain value types do not, and
        /// ColumnSize is -1. For example, int? gives Int32 with true, int gives Int32 with false,
        /// and string gives String with true.
        /// </summary>
        public DataTable GetSchemaTable()
        {
            var table = new DataTable("SchemaTable");
            table.Columns.Add("ColumnName", typeof(string));
            table.Columns.Add("ColumnOrdinal", typeof(int));
            table.Columns.Add("ColumnSize", typeof(int));
            table.Columns.Add("DataType", typeof(Type));
            table.Columns.Add("AllowDBNull", typeof(bool));
            for (var i = 0; i < _readers.Count; i++)
            {
                var type = _readers[i].ReturnType;
                var underlying = Nullable.GetUnderlyingType(type);
                table.Rows.Add(_readers[i].Name, i, -1, underlying ?? type, underlying != null || !type.IsValueType);
            }
            return table;
        }
        public bool IsClosed
        {
            get
            {
                return _isClosed;
            }
        }
        /// <summary>
        /// There is only ever one result set.
        /// </summary>
        public bool NextResult()
        {
            return false;
        }
        public bool Read()
        {
            if (IsClosed)
            {
                throw new InvalidOperationException("Enumerable Reader is closed");
            }
            _hasNext = _enumerator.MoveNext();
            // After the last item, the current item is cleared rather than left at the final
            // element.
            _current = _hasNext ? _enumerator.Current : default(T);
            return _hasNext;
        }
        /// <summary>
        /// -1 is the value IDataReader uses for a read that changed no rows.
        /// </summary>
        public int RecordsAffected
        {
            get
            {
                return -1;
            }
        }
        public int FieldCount
        {
            get
            {
                return _readers.Count;
            }
        }
        public Type GetFieldType(int i)
        {
            if (i < 0 || i >= _readers.Count)
            {
                throw new IndexOutOfRangeException();
            }
            // Returns the declared type, keeping the Nullable<> wrapper that GetSchemaTable
            // strips.
            return _readers[i].ReturnType;
        }
        public string GetDataTypeName(int i)
        {
            return GetFieldType(i).Name;
        }
        public string GetName(int i)
        {
            if (i < 0 || i >= _readers.Count)
            {
                throw new IndexOutOfRangeException();
            }
            return _readers[i].Name;
        }
        /// <summary>
        /// Uses exact, case-sensitive matching and returns the first match, so duplicate names
        /// resolve to the earliest column. The self column's name is empty, so GetOrdinal of ""
        /// finds it.
        /// </summary>
        public int GetOrdinal(string name)
        {
            for (var i = 0; i < _readers.Count; i++)
            {
                if (_readers[i].Name == name)
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException();
        }
        public bool IsDBNull(int i)
        {
            // Values are boxed, so a null reference or a Nullable with no value both read as null
            // here.
            return GetValue(i) == null;
        }
        public object this[string name]
        {
            get
            {
                return GetValue(GetOrdinal(name));
            }
        }
        public object this[int i]
        {
            get
            {
                return GetValue(i);
            }
        }
        /// <summary>
        /// The state check runs before the index check, so a bad index on a closed reader reports
        /// the closed state.
        /// </summary>
        public object GetValue(int i)
        {
            if (IsClosed || !_hasNext)
            {
                throw new InvalidOperationException("Invalid attempt to GetValue when index is closed or missing");
            }
            if (i < 0 || i >= _readers.Count)
            {
                throw new IndexOutOfRangeException();
            }
            return _readers[i].GetValue(_current);
        }
        /// <summary>
        /// Copies min(columns, array length) values. For example, 5 columns and a 3-slot array fill
        /// 3 slots and return 3.
        /// </summary>
        public int GetValues(object[] values)
        {
            var cnt = Math.Min(_readers.Count, values.Length);
            for (var i = 0; i < cnt; i++)
            {
                values[i] = GetValue(i);
            }
            return cnt;
        }
        /// <summary>
        /// Each typed getter unboxes to the exact type, so reading an int column through GetInt64
        /// throws InvalidCastException. Any value-type getter throws on a null value, while
        /// GetString returns null.
        /// </summary>
        public bool GetBoolean(int i)
        {
            return (bool)GetValue(i);
        }
        public byte GetByte(int i)
        {
            return (byte)GetValue(i);
        }
        public char GetChar(int i)
        {
            return (char)GetValue(i);
        }
        public DateTime GetDateTime(int i)
        {
            return (DateTime)GetValue(i);
        }
        public decimal GetDecimal(int i)
        {
            return (decimal)GetValue(i);
        }
        public double GetDouble(int i)
        {
            return (double)GetValue(i);
        }
        public float GetFloat(int i)
        {
            return (float)GetValue(i);
        }
        public Guid GetGuid(int i)
        {
            return (Guid)GetValue(i);
        }
        public short GetInt16(int i)
        {
            return (short)GetValue(i);
        }
        public int GetInt32(int i)
        {
            return (int)GetValue(i);
        }
        public long GetInt64(int i)
        {
            return (long)GetValue(i);
        }

        public string GetString(int i)
        {
            return (string)GetValue(i);
        }
        /// <summary>
        /// Chunked byte access, chunked char access and nested readers are not supported.
        /// </summary>
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }
        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Type.GetProperties() with no flags returns public instance and static properties.
        /// </summary>
        private void Configure()
        {
            foreach (var prop in typeof(T).GetProperties())
            {
                _readers.Add(new Property(prop));
            }
        }
        /// <summary>
        /// A property wins over a field of the same name, and lookups find only public members with
        /// case-sensitive names. An unknown name stops construction with an exception. Repeating a
        /// name gives repeated columns.
        /// </summary>
        private void Configure(ICollection<string> fields)
        {
            if (fields.Count > 0)
            {
                var t = typeof(T);
                foreach (var fieldName in fields)
                {
                    var prop = t.GetProperty(fieldName);
                    if (prop != null)
                    {
                        this._readers.Add(new Property(prop));
                        continue;
                    }
                    FieldInfo field = t.GetField(fieldName);
                    if (field != null)
                    {
                        this._readers.Add(new Field(field));
                        continue;
                    }
                    throw new NullReferenceException($"Field/Property '{fieldName}' was not found on {t.Name}");
                }
            }
            else
            {
                _readers.Add(new Self());
            }
        }
        /// <summary>
        /// Being nested in the generic class, each closed T gets its own static cache.
        /// </summary>
        private abstract class Dereferencer
        {
            public abstract object GetValue(T instance);
            public abstract Type ReturnType { get; }
            public abstract string Name { get; }
            protected Dereferencer()
            {
            }
            /// <summary>
            /// The key is the type's full name joined with the member name. Field and Property
            /// getters share this cache.
            /// </summary>
            private static readonly Dictionary<string, Delegate> _compiledCache = new Dictionary<string, Delegate>();
            /// <summary>
            /// Dictionary.Add throws on an existing key, so callers look up GetCompiled first and
            /// store only on a miss.
            /// </summary>
            protected static void SetCompiled(Type type, string name, Delegate func)
            {
                _compiledCache.Add(type.FullName + name, func);
            }
            /// <summary>
            /// Returns null when no getter is cached for this type and member.
            /// </summary>
            protected static Func<T, object> GetCompiled(Type type, string name)
            {
                Delegate func = null;
                if (_compiledCache.TryGetValue(type.FullName + name, out func))
                {
                    return (Func<T, object>)func;
                }
                return null;
            }
        }
        private sealed class Field : Dereferencer
        {
            private readonly Func<T, object> _fieldReader;
            private readonly FieldInfo _field;
            public Field(FieldInfo field)
            {
                this._field = field;
                this._fieldReader = this.CreateGetter(field);
            }
            public override Type ReturnType
            {
                get
                {
                    return this._field.FieldType;
                }
            }
            public override string Name
            {
                get
                {
                    return this._field.Name;
                }
            }
            public override object GetValue(T instance)
            {
                return this._fieldReader(instance);
            }
            /// <summary>
            /// Compiles x =&gt; (object)x.field once per member; the Convert boxes value-type
            /// fields so every column returns object.
            /// </summary>
            private Func<T, object> CreateGetter(FieldInfo field)
            {
                var type = typeof(T);
                var func = GetCompiled(type, field.Name);
                if (func == null)
                {
                    var pType = Expression.Parameter(type);
                    func = Expression.Lambda<Func<T, object>>(Expression.Convert(Expression.Field(pType, field), typeof(object)), pType).Compile();
                    SetCompiled(type, field.Name, func);
                }
                return func;
            }
        }
        private sealed class Property : Dereferencer
        {
            private readonly Func<T, object> _propReader;
            private readonly PropertyInfo _property;
            public Property(PropertyInfo property)
            {
                this._property = property;
                this._propReader = this.CreateGetter(property);
            }
            public override Type ReturnType
            {
                get
                {
                    return this._property.PropertyType;
                }
            }
            public override string Name
            {
                get
                {
                    return this._property.Name;
                }
            }
            public override object GetValue(T instance)
            {
                return this._propReader(instance);
            }
            /// <summary>
            /// Compiles x =&gt; (object)x.Property once per member and caches it, the same way
            /// Field does.
            /// </summary>
            private Func<T, object> CreateGetter(PropertyInfo property)
            {
                var type = typeof(T);
                var func = GetCompiled(type, property.Name);
                if (func == null)
                {
                    var pType = Expression.Parameter(type);
                    func = Expression.Lambda<Func<T, object>>(Expression.Convert(Expression.Property(pType, property), typeof(object)), new ParameterExpression[] { pType }).Compile();
                    SetCompiled(type, property.Name, func);
                }
                return func;
            }
        }

        /// <summary>
        /// Returns the item unchanged as a column of type T with an empty name. With T = int, each
        /// row is a single Int32 column.
        /// </summary>
        private sealed class Self : Dereferencer
        {
            private readonly Type _type;
            public Self()
            {
                this._type = typeof(T);
            }
            public override Type ReturnType
            {
                get
                {
                    return this._type;
                }
            }
            public override string Name
            {
                get
                {
                    return string.Empty;
                }
            }
            public override object GetValue(T instance)
            {
                return instance;
            }
        }
    }
}
