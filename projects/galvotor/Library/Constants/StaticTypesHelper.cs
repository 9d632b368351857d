/*
 * Maps CLR types to SQLite storage classes and back. Shared Type fields feed five private lists,
 * one per storage class, and each list is mirrored by a list of the types' FullName strings. The
 * two lookup methods check those lists in the order TEXT, INTEGER, NUMERIC, REAL, BLOB, return the
 * first match and throw when none matches. A third method parses a storage class name, and a
 * fourth turns a storage class back into one representative CLR type.
 */
#region Using Directives

using galvotor.Library.Attributes.TypeInfo;
using galvotor.Library.BaseModels;
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.CompilerServices;

#endregion Using Directives

namespace galvotor.Library.Constants {

    public static class StaticTypesHelper {

        #region Static Fields: Generic Types

        /// <summary>
        /// Open generic definitions such as IEnumerable&lt;&gt; here equal a constructed type only
        /// after GetGenericTypeDefinition(); compared directly with IEnumerable&lt;int&gt; they are
        /// not equal.
        /// </summary>
        public static Type TypeOfIEnumerable = typeof(System.Collections.IEnumerable);

        public static Type TypeOfIEnumerableGeneric = typeof(System.Collections.Generic.IEnumerable<>);

        public static Type TypeOfEnumerable = typeof(System.Linq.Enumerable);

        public static Type TypeOfIQueryable = typeof(System.Linq.IQueryable);

        public static Type TypeOfIQueryableGeneric = typeof(System.Linq.IQueryable<>);

        public static Type TypeOfQueryable = typeof(System.Linq.Queryable);

        public static Type TypeOfIList = typeof(System.Collections.IList);

        public static Type TypeOfICollectionGeneric = typeof(System.Collections.Generic.ICollection<>);

        public static Type TypeOfCollectionGeneric = typeof(System.Collections.ObjectModel.Collection<>);

        public static Type TypeOfIDictionary = typeof(System.Collections.IDictionary);

        public static Type TypeOfListGeneric = typeof(System.Collections.Generic.List<>);

        #endregion Static Fields: Generic Types

        #region Static Fields: Types

        /// <summary>
        /// Several fields hold the same runtime type: TypeOfInt and TypeOfInt32 hold Int32,
        /// TypeOfShort and TypeOfInt16 hold Int16, and TypeOfLong and TypeOfInt64 hold Int64, so
        /// comparisons between these pairs are true.
        /// </summary>
        public static Type TypeOfString = typeof(System.String);

        public static Type TypeOfKeyValuePairString = typeof(System.Collections.Generic.KeyValuePair<String, String>);

        public static Type TypeOfKeyValuePairGeneric = typeof(System.Collections.Generic.KeyValuePair<,>);

        public static Type TypeOfdtoKeyValuePairString = typeof(dtoKeyValuePair<String, String>);

        public static Type TypeOfdtoKeyValuePairGeneric = typeof(dtoKeyValuePair<,>);
        public static Type TypeOfByte = typeof(Byte);

        public static Type TypeOfByteNullable = typeof(Nullable<Byte>);

        public static Type TypeOfByteArray = typeof(Byte[]);

        public static Type TypeOfObject = typeof(System.Object);

        public static Type TypeOfUri = typeof(System.Uri);

        public static System.Type TypeOfStream = typeof(System.IO.Stream);

        public static Type TypeOfInt = typeof(System.Int32);

        public static Type TypeOfShort = typeof(System.Int16);

        public static Type TypeOfInt16 = typeof(Int16);

        public static Type TypeOfInt32 = typeof(Int32);

        public static Type TypeOfInt64 = typeof(Int64);

        public static Type TypeOfLong = typeof(System.Int64);

        public static Type TypeOfDateTime = typeof(System.DateTime);

        public static Type TypeOfDateTimeOffset = typeof(System.DateTimeOffset);

        public static Type TypeOfTimeSpan = typeof(System.TimeSpan);

        public static Type TypeOfDecimal = typeof(System.Decimal);

        public static Type TypeOfDouble = typeof(System.Double);

        public static Type TypeOfSingle = typeof(System.Single);

        public static Type TypeOfShortNullable = typeof(Nullable<System.Int16>);

        public static Type TypeOfIntNullable = typeof(Nullable<System.Int32>);

        public static Type TypeOfInt16Nullable = typeof(Nullable<Int16>);

        public static Type TypeOfInt32Nullable = typeof(Nullable<Int32>);

        public static Type TypeOfInt64Nullable = typeof(Nullable<Int64>);

        public static Type TypeOfLongNullable = typeof(System.Nullable<System.Int64>);

        public static Type TypeOfDateTimeNullable = typeof(Nullable<System.DateTime>);

        public static Type TypeOfDateTimeOffsetNullable = typeof(Nullable<System.DateTimeOffset>);

        public static Type TypeOfTimeSpanNullable = typeof(Nullable<System.TimeSpan>);

        public static Type TypeOfDecimalNullable = typeof(Nullable<System.Decimal>);

        public static Type TypeOfDoubleNullable = typeof(Nullable<System.Double>);

        public static Type TypeOfSingleNullable = typeof(Nullable<System.Single>);

        public static Type TypeOfGuid = typeof(System.Guid);

        public static Type TypeOfGuidNullable = typeof(System.Nullable<System.Guid>);

        public static Type TypeOfBoolean = typeof(System.Boolean);

        public static Type TypeOfBooleanNullable = typeof(System.Nullable<System.Boolean>);

        public static Type TypeOfAttribute = typeof(System.Attribute);

        public static Type TypeOfVoid = typeof(void);

        public static Type TypeOfType = typeof(System.Type);

        public static Type TypeOfForeignKeyAttribute = typeof(System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute);

        public static Type TypeOfInversePropertyAttribute = typeof(InversePropertyAttribute);

        public static Type TypeOfIsPersistedAttribute = typeof(IsPersistedAttribute);

        public static Type TypeOfKeyAttribute = typeof(System.ComponentModel.DataAnnotations.KeyAttribute);

        public static Type TypeOfTableInterfaceAttribute = typeof(TableInterfaceAttribute);

        public static Type TypeOfNonTableInterfaceAttribute = typeof(NonTableInterfaceAttribute);

        public static Type TypeOfLanguageDisplayNameAttribute = typeof(LanguageDisplayNameAttribute);

        public static Type TypeOfLanguageDescriptionAttribute = typeof(LanguageDescriptionAttribute);

        #endregion Static Fields: Types

        #region Static Fields

        /// <summary>
        /// Static initializers run top to bottom, so this list and the ones below see the Type
        /// fields declared above them; moving a list above a field it names would store null in it.
        /// The Type fields are assignable, but the lists keep the values those fields had at
        /// initialization.
        /// </summary>
        public static List<Type> CompileIgnoredAttributes = new List<Type> { TypeOfForeignKeyAttribute,
            TypeOfKeyAttribute, TypeOfTableInterfaceAttribute, TypeOfNonTableInterfaceAttribute, };

        public static List<Type> GalvotorValueTypes = new List<Type> { TypeOfString, TypeOfType,
            TypeOfObject };

        /// <summary>
        /// Guid and Guid? are stored as TEXT, so they share the string group.
        /// </summary>
        private static List<Type> ListOfString = new List<Type>() { TypeOfString, TypeOfGuid, TypeOfGuidNullable, };

        /// <summary>
        /// Decimal, Boolean, DateTime and DateTimeOffset, plain and nullable, all map to NUMERIC.
        /// For example, a bool becomes NUMERIC and comes back as decimal through
        /// GetTypeFromSqliteTypeEnum.
        /// </summary>
        private static List<Type> ListOfDecimal = new List<Type>() { TypeOfDecimal, TypeOfDecimalNullable, TypeOfBoolean, TypeOfBooleanNullable,
                TypeOfDateTime, TypeOfDateTimeNullable, TypeOfDateTimeOffset, TypeOfDateTimeOffsetNullable, };

        /// <summary>
        /// The alias fields add duplicate entries, which Contains tolerates. Byte is not here; it
        /// is in the BLOB group.
        /// </summary>
        private static List<Type> ListOfInteger = new List<Type>() { TypeOfInt, TypeOfIntNullable, TypeOfInt16, TypeOfInt16Nullable, TypeOfInt32,
                TypeOfInt32Nullable, TypeOfInt64, TypeOfInt64Nullable, TypeOfLong, TypeOfLongNullable, };

        /// <summary>
        /// Floating-point types map to REAL; decimal is deliberately in the NUMERIC group instead.
        /// </summary>
        private static List<Type> ListOfUnlimitedNumeric = new List<Type>() { TypeOfSingle, TypeOfSingleNullable, TypeOfDouble, TypeOfDoubleNullable, };

        /// <summary>
        /// Byte, byte? and byte[] all map to BLOB.
        /// </summary>
        private static List<Type> ListOfByteArray = new List<Type>() { TypeOfByte, TypeOfByteArray, TypeOfByteNullable, };

        /// <summary>
        /// Each descriptor list holds the FullName of every type in its source list. For a nullable
        /// type, FullName embeds the assembly-qualified name of the underlying type, so a
        /// descriptor for int? matches only that exact string.
        /// </summary>
        private static List<string> ListOfStringTypeDescriptors = ListOfString.Where(m => true).Select(m => m.FullName).ToList();
        private static List<string> ListOfDecimalTypeDescriptors = ListOfDecimal.Where(m => true).Select(m => m.FullName).ToList();
        private static List<string> ListOfIntegerTypeDescriptors = ListOfInteger.Where(m => true).Select(m => m.FullName).ToList();
        private static List<string> ListOfUnlimitedNumericTypeDescriptors = ListOfUnlimitedNumeric.Where(m => true).Select(m => m.FullName).ToList();
        private static List<string> ListOfByteArrayTypeDescriptors = ListOfByteArray.Where(m => true).Select(m => m.FullName).ToList();

        #endregion Static Fields

        #region Methods

        /// <summary>
        /// Returns the storage class of the first list that holds exactly this type, and any enum
        /// counts as INTEGER through IsEnum. Example: typeof(DateTime?) is in neither ListOfString
        /// nor ListOfInteger and is found in ListOfDecimal, giving NUMERIC. A nullable enum is not
        /// IsEnum, so like any unlisted type it reaches the exception. A null type passes the first
        /// Contains and then fails on type.IsEnum.
        /// </summary>
        public static SqliteTypeEnum GetSqliteTypeEnumFromType(System.Type type) {
            if (ListOfString.Contains(type)) {
                return SqliteTypeEnum.TEXT;
            }
            else if (ListOfInteger.Contains(type) || type.IsEnum) {
                return SqliteTypeEnum.INTEGER;
            }
            else if (ListOfDecimal.Contains(type)) {
                return SqliteTypeEnum.NUMERIC;
            }
            else if (ListOfUnlimitedNumeric.Contains(type)) {
                return SqliteTypeEnum.REAL;
            }
            else if (ListOfByteArray.Contains(type)) {
                return SqliteTypeEnum.BLOB;
            }
            throw new Exception("System-Type " + type.FullName + " konnte nicht gemappt werden.");
        }

        /// <summary>
        /// Follows the same order as the Type overload but compares FullName strings, so it has no
        /// enum branch: an enum's full name ends in the exception. A null name is in no list and
        /// also throws.
        /// </summary>
        public static SqliteTypeEnum GetSqliteTypeEnumFromTypeDescriptor(string typeFullName) {
            if (ListOfStringTypeDescriptors.Contains(typeFullName)) {
                return SqliteTypeEnum.TEXT;
            }
            else if (ListOfIntegerTypeDescriptors.Contains(typeFullName)) {
                return SqliteTypeEnum.INTEGER;
            }
            else if (ListOfDecimalTypeDescriptors.Contains(typeFullName)) {
                return SqliteTypeEnum.NUMERIC;
            }
            else if (ListOfUnlimitedNumericTypeDescriptors.Contains(typeFullName)) {
                return SqliteTypeEnum.REAL;
            }
            else if (ListOfByteArrayTypeDescriptors.Contains(typeFullName)) {
                return SqliteTypeEnum.BLOB;
            }
            throw new Exception("System-Type " + typeFullName + " konnte nicht gemappt werden.");
        }

        /// <summary>
        /// Compares exactly and case-sensitively against the five class names. "INTEGER" gives
        /// INTEGER, while "integer", "INT" or a declared type such as "VARCHAR(10)" throw.
        /// </summary>
        public static SqliteTypeEnum GetSqliteTypeEnumFromSqliteTypeString(string type) {
            if (type == "TEXT") {
                return SqliteTypeEnum.TEXT;
            }
            else if (type == "INTEGER") {
                return SqliteTypeEnum.INTEGER;
            }
            else if (type == "NUMERIC") {
                return SqliteTypeEnum.NUMERIC;
            }
            else if (type == "REAL") {
                return SqliteTypeEnum.REAL;
            }
            else if (type == "BLOB") {
                return SqliteTypeEnum.BLOB;
            }
            throw new Exception("System-Type " + type + " konnte nicht gemappt werden.");
        }

        /// <summary>
        /// Returns one CLR type per storage class, so a round trip does not always restore the
        /// starting type: Int32 goes to INTEGER and back to Int64, Guid goes to TEXT and back to
        /// String, and Boolean goes to NUMERIC and back to Decimal. The default branch throws for a
        /// value outside the five named members, such as an integer cast to the enum.
        /// </summary>
        public static Type GetTypeFromSqliteTypeEnum(SqliteTypeEnum type) {
            switch (type) {
                case SqliteTypeEnum.TEXT:
                return TypeOfString;
                case SqliteTypeEnum.INTEGER:
                return TypeOfInt64;
                case SqliteTypeEnum.NUMERIC:
                return TypeOfDecimal;
                case SqliteTypeEnum.REAL:
                return TypeOfDouble;
                case SqliteTypeEnum.BLOB:
                return TypeOfByteArray;
                default:
                throw new Exception($"SqliteTypeEnum {type} konnte nicht gemappt werden.");
            }
        }

        #endregion Methods

    }
}
