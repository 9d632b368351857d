/*
 * Exposes an OData EDM entity type as a data provider table with typed columns. The constructor
 * walks the structured type's properties and skips stream and complex ones. It maps each remaining
 * EDM type to a CLR type through MapType and numbers the resulting columns in order. Properties
 * whose type MapType cannot map are logged at debug level and left out. Name is the navigation
 * name when one is given and otherwise the schema element name, while EntityName always keeps the
 * schema element name. ConvertValue handles values read for these columns: it turns OData Date and
 * TimeOfDay values into DateTime, DateTimeOffset or TimeSpan targets, reduces DateTimeOffset to
 * DateTime, and passes everything else through unchanged.
 */
using galvotor.Library.DataProviders.OData.Helpers;
using galvotor.Library.Logging;
using Microsoft.OData.Edm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Spatial;

namespace galvotor.Library.DataProviders.OData.V4
{
    public class ODataDataProviderTable : Objects.IODataProviderTable, IODataConverter
    {
        /// <summary>
        /// A non-empty navigationName becomes Name, and therefore also FullyQualifiedName and
        /// TechnicalName. The element must be an IEdmStructuredType, because the columns are read
        /// from its properties.
        /// </summary>
        public ODataDataProviderTable(IEdmSchemaElement tableDefinition, string navigationName)
        {
            this.tableDefinition = tableDefinition;
            this.EntityName = tableDefinition.Name;
            if (!String.IsNullOrEmpty(navigationName))
            {
                this.Name = navigationName;
            }
            else
            {
                this.Name = tableDefinition.Name;
            }
            var structuredType = tableDefinition as IEdmStructuredType;
            List<IDataProviderColumn> columns = new List<IDataProviderColumn>();
            // Only added columns advance ordinal, so skipped properties leave no gaps. For
            // example, A(Int32), B(unmappable) and C(String) give A=0 and C=1.
            int ordinal = 0;
            // Stream and complex properties are filtered out before mapping, so MapType's complex
            // branch is never reached from here.
            foreach (var prop in structuredType.Properties().Where(c => !(c.Type.IsStream() || c.Type.IsComplex())))
            {
                Type dataType = null;
                try
                {
                    dataType = MapType(prop.Type);
                }
                catch (Exception)
                {
                    Logger.Instance.Debug(string.Format("Datatype '{0}' for column '{1}' is not supported yet. Please open a ticket. {2}", prop.Type, prop.Name, structuredType.FullTypeName()));
                    continue;
                }

                ODataDataProviderColumn column = new ODataDataProviderColumn();
                column.Name = prop.Name;
                column.DataType = dataType;
                column.ParentColumnHolder = this;
                column.Ordinal = ordinal;
                // This is the same EDM nullability facet MapType used to choose between T and T?.
                column.Nullable = prop.Type.IsNullable;
                ordinal++;
                columns.Add(column);
            }
            this.Columns = columns;
        }

        public string Name { get; set; }
        #region IODataProviderTable Members

        public string EntityName { get; set; }

        #endregion
        #region IDataProviderTable Members

        /// <summary>
        /// This reads back Name, and assigning it throws NotSupportedException.
        /// </summary>
        public string FullyQualifiedName { get => this.Name; set => throw new NotSupportedException(); }
        public IDataProviderSchema ParentSchema { get; set; }

        public IEnumerable<IDataProviderColumn> Columns { get; set; }

        #endregion

        #region IDataProviderObject Members

        public string TechnicalName => this.Name;

        #endregion

        #region IODataConverter Members

        /// <summary>
        /// A null value returns null for any target. A value of a type that is not handled, or a
        /// target that is not handled for it, falls through and is returned unchanged.
        /// </summary>
        public object ConvertValue(object value, Type targetType)
        {
            if (value == null)
            {
                return null;
            }
            if (value.GetType() == typeof(Date))
            {
                var date = (Date)value;
                if (targetType == typeof(DateTime?))
                {
                    // For the nullable target, 0001-01-01 is treated as no value and becomes null.
                    // The non-nullable branch below keeps it as a real date.
                    if (date.Year == 1 && date.Month == 1 && date.Day == 1)
                    {
                        return null;
                    }
                    // The result is midnight of that day with DateTimeKind.Unspecified.
                    return new DateTime(date.Year, date.Month, date.Day);
                }
                else if (targetType == typeof(DateTime))
                {
                    return new DateTime(date.Year, date.Month, date.Day);
                }
                else if (targetType == typeof(DateTimeOffset?))
                {
                    if (date.Year == 1 && date.Month == 1 && date.Day == 1)
                    {
                        return null;
                    }
                    // The offset is zero, so 2021-05-03 becomes 2021-05-03 00:00 +00:00.
                    return new DateTimeOffset(date.Year, date.Month, date.Day, 0, 0, 0, new TimeSpan());
                }
                else if (targetType == typeof(DateTimeOffset))
                {
                    return new DateTimeOffset(date.Year, date.Month, date.Day, 0, 0, 0, new TimeSpan());
                }
            }
            else if (value.GetType() == typeof(TimeOfDay))
            {
                var date = (TimeOfDay)value;
                if (targetType == typeof(TimeSpan?))
                {
                    if (date.Ticks == TimeSpan.MinValue.Ticks)
                    {
                        return null;
                    }
                    // The ticks carry over one to one, so 13:30:00 becomes a TimeSpan of 13.5
                    // hours.
                    return new TimeSpan(date.Ticks);
                }
                else if (targetType == typeof(TimeSpan))
                {
                    return new TimeSpan(date.Ticks);
                }
            }
            else if (value.GetType() == typeof(DateTimeOffset))
            {
                if (targetType == typeof(DateTime))
                {
                    // DateTime keeps the local clock time and drops the offset, so 10:00 at +02:00
                    // becomes 10:00 with kind Unspecified, not 08:00 UTC.
                    return ((DateTimeOffset)value).DateTime;
                }
            }
            return value;
        }

        #endregion

        private IEdmSchemaElement tableDefinition;
        /// <summary>
        /// The checks run in order and the first matching predicate wins. Value types honor the EDM
        /// nullability facet by returning T?, while string, byte[] and the other reference results
        /// ignore it. Anything unmatched throws, and the constructor turns that into a skipped
        /// column.
        /// </summary>
        private Type MapType(IEdmTypeReference type)
        {
            bool nullable = type.IsNullable;
            if (type.IsBoolean())
            {
                if(!nullable)
                    return typeof(bool);
                return typeof(bool?);
            }
            else if (type.IsByte())
            {
                if (!nullable)
                    return typeof(byte);
                return typeof(byte?);
            }
            else if (type.IsDate())
            {
                // An EDM Date column is declared as DateTime, which matches the Date-to-DateTime
                // branch in ConvertValue.
                if (!nullable)
                    return typeof(DateTime);
                return typeof(DateTime?);
            }
            else if (type.IsDateTimeOffset())
            {
                if (!nullable)
                    return typeof(DateTimeOffset);
                return typeof(DateTimeOffset?);
            }
            else if (type.IsDecimal())
            {
                if (!nullable)
                    return typeof(decimal);
                return typeof(decimal?);
            }
            else if (type.IsDouble())
            {
                if (!nullable)
                    return typeof(double);
                return typeof(double?);
            }
            else if (type.IsEnum())
            {
                // Every enum property, nullable or not, is typed as the System.Enum base type
                // rather than its concrete enum type.
                return typeof(Enum);
            }
            else if (type.IsFloating())
            {
                if (!nullable)
                        return typeof(float);
                return typeof(float?);
            }
            else if (type.IsGuid())
            {
                if (!nullable)
                    return typeof(Guid);
                return typeof(Guid?);
            }
            else if (type.IsInt16())
            {
                if (!nullable)
                    return typeof(short);
                return typeof(short?);
            }
            else if (type.IsInt32())
            {
                if (!nullable)
                    return typeof(int);
                return typeof(int?);
            }
            else if (type.IsInt64())
            {
                if (!nullable)
                    return typeof(long);
                return typeof(long?);
            }
            else if (type.IsIntegral())
            {
                if (!nullable)
                    return typeof(uint);
                return typeof(uint?);
            }
            else if (type.IsSByte())
            {
                if (!nullable)
                    return typeof(sbyte);
                return typeof(sbyte?);
            }
            else if (type.IsSignedIntegral())
            {
                if (!nullable)
                    return typeof(int);
                return typeof(int?);
            }
            else if (type.IsSingle())
            {
                if (!nullable)
                    return typeof(float);
                return typeof(float?);
            }
            else if (type.IsString())
            {
                return typeof(string);
            }
            else if (type.IsBinary())
            {
                return typeof(byte[]);
            }
            else if (type.IsComplex())
            {
                return typeof(Object);
            }
            else if (type.IsSpatial())
            {
                // Spatial values of any geography or geometry kind share the ISpatial interface
                // type.
                return typeof(ISpatial);
            }
            else if (type.IsCollection())
            {
                // This is the open generic ICollection<> with no element type filled in.
                return typeof(ICollection<>);
            }
            else if (type.IsDuration())
            {
                // An EDM Duration maps to TimeSpan.
                if (!nullable)
                    return typeof(TimeSpan);
                return typeof(TimeSpan?);
            }
            else
            {
                // The constructor catches this exception, logs it at debug level and omits the
                // property from Columns.
                throw new System.NotSupportedException();
            }
        }
    }
}
