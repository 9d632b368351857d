/*
 * Presents a V3 EDM structured type as a table with typed columns. The constructor takes the table
 * name from the entity set name if one was given, otherwise from the type name, and builds columns
 * from structural properties that are neither stream nor complex. Each property's EDM type is
 * mapped to a CLR type by GetEdmType. A property whose type has no mapping is logged at debug
 * level and skipped. ConvertValue returns values unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.DataProviders.OData.Helpers;
using galvotor.Library.DataProviders.OData.Objects;
using galvotor.Library.Logging;
using Microsoft.Data.Edm;

namespace galvotor.Library.DataProviders.OData.V3
{
    public class ODataDataProviderTable : IODataProviderTable, IODataConverter
    {
        /// <summary>
        /// Only read during construction. It is kept for the table's lifetime.
        /// </summary>
        private IEdmSchemaElement _tableDefinition;

        public ODataDataProviderTable(IEdmSchemaElement tableDefinition, string navigationName)
        {
            _tableDefinition = tableDefinition;

            // EntityName always holds the EDM type name, while Name may hold the entity set name.
            this.EntityName = _tableDefinition.Name;

            if (!string.IsNullOrEmpty(navigationName))
            {
                this.Name = navigationName;
            }
            else
            {
                this.Name = _tableDefinition.Name;
            }

            // The element must be a structured type, otherwise this cast throws
            // InvalidCastException.
            IEdmStructuredType entity = (IEdmStructuredType)tableDefinition;
            List<IDataProviderColumn> _cols = new List<IDataProviderColumn>();

            // The ordinal grows only for columns actually added. For example, properties Id
            // (Int32), X (unmapped) and Title (String) get ordinals 0 and 1 for Id and Title.
            int ordinal = 0;

            // Only structural properties pass, so navigation properties never become columns.
            foreach (IEdmProperty property in entity.Properties().Where(x => x.PropertyKind == EdmPropertyKind.Structural))
            {
                if (!EdmTypeSemantics.IsStream(property.Type) && !EdmTypeSemantics.IsComplex(property.Type))
                {
                    Type t = null;

                    // GetEdmType throws for any type it cannot map. Catching the exception here
                    // turns that into a skipped column rather than a failed table.
                    try
                    {
                        t = GetEdmType(property.Type);
                    }
                    catch (Exception)
                    {
                        Logger.Instance.Debug(String.Format("Type not mapped: {0} {1}", property.Type, property.Name));

                        continue;
                    }

                    ODataDataProviderColumn c = new ODataDataProviderColumn();

                    c.Name = property.Name;
                    c.DataType = t;
                    c.ParentColumnHolder = this;
                    c.Ordinal = ordinal;
                    // For value types nullability shows in both this flag and DataType, e.g. a
                    // nullable Edm.Int32 gives Nullable<int> with Nullable true.
                    c.Nullable = property.Type.IsNullable;

                    ordinal++;

                    _cols.Add(c);
                }
            }

            this.Columns = _cols;
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _entityName;

        public string EntityName
        {
            get { return _entityName; }
            set { _entityName = value; }
        }

        public string FullyQualifiedName
        {
            get
            {
                return Name;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        private IDataProviderSchema _parentSchema;
        public IDataProviderSchema ParentSchema
        {
            get
            {
                return _parentSchema;
            }
            set
            {
                _parentSchema = value;
            }
        }

        IEnumerable<IDataProviderColumn> _cols;
        public IEnumerable<IDataProviderColumn> Columns
        {
            get { return _cols; }
            set { _cols = value; }
        }

        public string TechnicalName
        {
            // Same as Name, so it is the entity set name when one was found.
            get { return Name; }
        }

        /// <summary>
        /// The tests run in a fixed order and the first match wins. Nullable value kinds map to
        /// Nullable&lt;T&gt;, while string, binary, enum, complex and spatial kinds map the same
        /// way whatever their nullability.
        /// </summary>
        private Type GetEdmType(IEdmTypeReference tr)
        {
            var isNullable = tr.IsNullable;

            if (EdmTypeSemantics.IsBoolean(tr))
            {
                if(isNullable)
                {
                    return typeof(Nullable<bool>);
                }                

                return typeof(Boolean);
            }
            if (EdmTypeSemantics.IsByte(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<byte>);
                }

                return typeof(byte);
            }
            if (EdmTypeSemantics.IsDateTime(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<DateTime>);
                }

                return typeof(System.DateTime);
            }
            if (EdmTypeSemantics.IsDateTimeOffset(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<DateTimeOffset>);
                }

                return typeof(System.DateTimeOffset);
            }
            if (EdmTypeSemantics.IsDecimal(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<decimal>);
                }

                return typeof(decimal);
            }
            if (EdmTypeSemantics.IsDouble(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<double>);
                }

                return typeof(double);
            }
            if (EdmTypeSemantics.IsEnum(tr))
            {
                // Every enum property maps to System.Enum, not to a specific enum type, and
                // nullability is not applied.
                return typeof(Enum);
            }
            // This test sits after IsDouble and before IsSingle, so doubles are already handled
            // and any other kind it accepts maps to float here.
            if (EdmTypeSemantics.IsFloating(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<float>);
                }

                return typeof(float);
            }
            if (EdmTypeSemantics.IsGuid(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<Guid>);
                }

                return typeof(System.Guid);
            }
            if (EdmTypeSemantics.IsInt16(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<short>);
                }

                return typeof(Int16);
            }

            if (EdmTypeSemantics.IsInt32(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<int>);
                }

                return typeof(int);
            }
            if (EdmTypeSemantics.IsInt64(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<long>);
                }

                return typeof(long);
            }
            // Catches integral kinds not matched by the Int16, Int32 and Int64 tests above and
            // maps them to int. Because it comes before the SByte test, the order decides which
            // branch a kind reaches.
            if (EdmTypeSemantics.IsIntegral(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<int>);
                }

                return typeof(int);
            }
            if (EdmTypeSemantics.IsSByte(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<sbyte>);
                }

                return typeof(sbyte);
            }
            if (EdmTypeSemantics.IsSignedIntegral(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<int>);
                }

                return typeof(int);
            }
            if (EdmTypeSemantics.IsSingle(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<float>);
                }

                return typeof(float);
            }
            if (EdmTypeSemantics.IsString(tr))
            {
                // Strings are reference types, so nullable and non-nullable string properties both
                // map to string.
                return typeof(string);
            }

            if (EdmTypeSemantics.IsTime(tr))
            {
                if (isNullable)
                {
                    return typeof(Nullable<TimeSpan>);
                }

                return typeof(System.TimeSpan);
            }
            if (EdmTypeSemantics.IsBinary(tr))
            {
                return typeof(byte[]);
            }
            if (EdmTypeSemantics.IsComplex(tr))
            {
                return typeof(object);
            }
            if (EdmTypeSemantics.IsSpatial(tr))
            {
                // Spatial kinds all map to the common ISpatial interface.
                return typeof(System.Spatial.ISpatial);
            }

            // Reached by any kind not matched above. The constructor catches this and skips the
            // column.
            throw new NotImplementedException();
        }

        public object ConvertValue(object value, Type targetType)
        {
            // No conversion is done; the value is returned as it came in, whatever the target
            // type.
            return value;
        }
    }
}
