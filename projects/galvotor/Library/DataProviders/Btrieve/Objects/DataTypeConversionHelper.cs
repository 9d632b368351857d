/*
 * Translates between raw DDF type codes, the program's field type enum, the type names written
 * into Btrieve query text and the .NET types used for values. A mapping table, rebuilt on every
 * lookup, links each supported field type to its query name and system type, and the lookup
 * methods search it in either direction. GetFieldDataTypeFromDDFDataType picks a field type from a
 * DDF code and a byte length, and GetQuerySelect walks a FileDefinition's fields to emit one
 * ddf(...) entry per field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.DataProviders.Btrieve.Objects
{
    public static partial class DataTypeConversionHelper
    {
        #region Field Types and Mapping
        public const string BtrieveQueryFieldTypeBytes = "bytes";

        /// <summary>
        /// Builds a new list on each call, so every lookup allocates it; lookups take the first
        /// match, and in every entry the query name and the Btrieve name are the same constant.
        /// </summary>
        private static List<DataTypeMapping> CreateFieldTypePairs()
        {
            var toReturn = new List<DataTypeMapping> { 
            new DataTypeMapping( FieldDataTypeEnum.Char_ddfString_TypeCode0,             BtrieveQueryFieldTypeChar,      BtrieveQueryFieldTypeChar,       typeof(string)),
            new DataTypeMapping( FieldDataTypeEnum.Double_ddfFloat_8bytes_TypeCode2,     BtrieveQueryFieldTypeFloat,     BtrieveQueryFieldTypeFloat,      typeof(double)),
            new DataTypeMapping( FieldDataTypeEnum.Date_ddfDate_4bytes_TypeCode3,        BtrieveQueryFieldTypeDate,      BtrieveQueryFieldTypeDate,       typeof(DateTime)),
            new DataTypeMapping( FieldDataTypeEnum.TinyInt_ddfInteger_1byte_TypeCode1,   BtrieveQueryFieldTypeInteger_9,   BtrieveQueryFieldTypeInteger_9,  typeof(long)),
            new DataTypeMapping( FieldDataTypeEnum.SmallInt_ddfInteger_2bytes_TypeCode1, BtrieveQueryFieldTypeInteger_18,   BtrieveQueryFieldTypeInteger_18, typeof(long)),
            new DataTypeMapping( FieldDataTypeEnum.Integer_ddfInteger_4bytes_TypeCode1,  BtrieveQueryFieldTypeInteger,   BtrieveQueryFieldTypeInteger,    typeof(long)),
            new DataTypeMapping( FieldDataTypeEnum.UInteger_ddfUnsignedBinary_4bytes_TypeCode14,BtrieveQueryFieldTypeInteger_23,   BtrieveQueryFieldTypeInteger_23,    typeof(long)),
            new DataTypeMapping( FieldDataTypeEnum.VarChar_ddfLongVarChar_8bytes_TypeCode21,BtrieveQueryFieldTypeVarChar,  BtrieveQueryFieldTypeVarChar,    typeof(string)),
            new DataTypeMapping( FieldDataTypeEnum.Char_ddfString_TypeCode0_TrimEnd,     BtrieveQueryFieldTypeCharTrimEnd,  BtrieveQueryFieldTypeCharTrimEnd,    typeof(string)),
            new DataTypeMapping( FieldDataTypeEnum.Double_ddfFloat_8bytes_TypeCode2_AsIntString,BtrieveQueryFieldTypeIntStringFloat,BtrieveQueryFieldTypeIntStringFloat, typeof(double)),
            new DataTypeMapping( FieldDataTypeEnum.RecordIndex,                          BtrieveQueryFieldTypeIndex,BtrieveQueryFieldTypeIndex,    typeof(long)),
        };

            return toReturn;
        }

        /// <summary>
        /// Each field starts on a new line and every field after the first gets a leading comma:
        /// fields A (start 0, length 10) and B (start 10, length 4) give a newline, ddf('A'
        /// '&lt;type name&gt;' 0 10), a newline, then ,ddf('B' '&lt;type name&gt;' 10 4). A file
        /// with no fields yields an empty string.
        /// </summary>
        public static string GetQuerySelect(FileDefinition fileDefinition)
        {
            string tmpString = string.Empty;
            string comma = string.Empty;
            foreach (FieldDefinition fd in fileDefinition.fields)
            {
                // The type name comes from the mapping table, so a field whose type has no entry,
                // such as NotImplemented, makes the lookup throw a NullReferenceException here.
                tmpString += Environment.NewLine + $@"{comma}ddf('{fd.name}' '{GetBtrieveFieldTypeNameFromQueryType(fd.fldType)}' {fd.startPos} {fd.length})";
                // Set after the first append so that only later entries get the leading comma.
                comma = ",";
            }
            return tmpString;
        }

        /// <summary>
        /// Finds the first table entry for the enum value and returns its Btrieve name;
        /// FirstOrDefault returns null when nothing matches, so dereferencing it throws rather than
        /// returning null.
        /// </summary>
        public static string GetBtrieveFieldTypeNameFromQueryType(FieldDataTypeEnum type)
        {
            return CreateFieldTypePairs().Where(x => x.type == type).FirstOrDefault().btrieveFieldType;
        }

        /// <summary>
        /// Reverse lookup by exact, case-sensitive string comparison; an unknown name throws the
        /// same NullReferenceException instead of yielding NotImplemented.
        /// </summary>
        public static FieldDataTypeEnum GetBtrieveFieldTypeFromQueryType(string btrieveQueryFieldTypeName)
        {
            return CreateFieldTypePairs().Where(x => x.btrieveFieldType == btrieveQueryFieldTypeName).FirstOrDefault().type;
        }

        /// <summary>
        /// Gives the .NET type for a field type; every integer width, including the unsigned
        /// four-byte one, maps to long.
        /// </summary>
        public static Type GetSystemTypeFromType(FieldDataTypeEnum type)
        {
            return CreateFieldTypePairs().Where(x => x.type == type).FirstOrDefault().systemType;
        }

        /// <summary>
        /// Chooses a field type from a DDF code, using the byte length only for integer, float,
        /// logical and unsigned codes. Because length defaults to 0, calling it without a length
        /// for those codes returns NotImplemented. Most codes return NotImplemented, and the
        /// TrimEnd, AsIntString and RecordIndex types are never produced here.
        /// </summary>
        public static FieldDataTypeEnum GetFieldDataTypeFromDDFDataType(DDFDataTypeEnum ddfDataType, int length = 0)
        {
            switch(ddfDataType)
            {
                case DDFDataTypeEnum.ddf0String:
                    return FieldDataTypeEnum.Char_ddfString_TypeCode0;

                case DDFDataTypeEnum.ddfInteger:
                    // Length picks the width: ddfInteger with length 2 gives SmallInt, with 1
                    // TinyInt, with 4 Integer, and any other length, such as 8, gives
                    // NotImplemented.
                    switch (length)
                    {
                        case 1:
                            return FieldDataTypeEnum.TinyInt_ddfInteger_1byte_TypeCode1;

                        case 2:
                            return FieldDataTypeEnum.SmallInt_ddfInteger_2bytes_TypeCode1;

                        case 4:
                            return FieldDataTypeEnum.Integer_ddfInteger_4bytes_TypeCode1;

                        default:
                            return FieldDataTypeEnum.NotImplemented;
                    }

                case DDFDataTypeEnum.ddfFloat:
                    // Only an 8-byte float maps to double; a 4-byte float is NotImplemented.
                    switch (length)
                    {
                        case 4:
                            return FieldDataTypeEnum.NotImplemented;
                        case 8:
                            return FieldDataTypeEnum.Double_ddfFloat_8bytes_TypeCode2;
                        default:
                            return FieldDataTypeEnum.NotImplemented;
                    }

                case DDFDataTypeEnum.ddfDate:
                    return FieldDataTypeEnum.Date_ddfDate_4bytes_TypeCode3;

                case DDFDataTypeEnum.ddfTime:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfDecimal:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfLogical:
                    // Every logical length ends in NotImplemented; the switch separates 1 and 2
                    // bytes but treats them the same as the default.
                    switch (length)
                    {
                        case 1:
                            return FieldDataTypeEnum.NotImplemented;
                        case 2:
                            return FieldDataTypeEnum.NotImplemented;
                        default:
                            return FieldDataTypeEnum.NotImplemented;
                    }

                case DDFDataTypeEnum.ddfNumeric:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfBFloat:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfLString:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfZString:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfNotes:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfLVar:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfUnsignBinary:
                    switch (length)
                    {
                        case 1:
                            return FieldDataTypeEnum.NotImplemented;
                        case 2:
                            return FieldDataTypeEnum.NotImplemented;
                        case 4:
                            return FieldDataTypeEnum.UInteger_ddfUnsignedBinary_4bytes_TypeCode14;
                        case 8:
                            return FieldDataTypeEnum.NotImplemented;
                        default:
                            return FieldDataTypeEnum.NotImplemented;
                    }


                case DDFDataTypeEnum.ddfAutoInc:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfBit:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfNumericSTS:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfNumericSA:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfVBCurrency:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfLongVarChar:
                    return FieldDataTypeEnum.VarChar_ddfLongVarChar_8bytes_TypeCode21;

                case DDFDataTypeEnum.ddfLongIntegerDate:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfBinaryIntel:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfNumericAscii:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfMagicDateInt0001:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfMagicDateInt1901:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfPascalReal48:
                    return FieldDataTypeEnum.NotImplemented;

                case DDFDataTypeEnum.ddfVBCurrencyExtended:
                    return FieldDataTypeEnum.NotImplemented;

                // Catches codes with no case, including ddf255_Index_Unknown and any integer cast
                // to the enum outside its named values.
                default:
                    return FieldDataTypeEnum.NotImplemented;
            }
        }
        #endregion

        /// <summary>
        /// Hex-encodes bytes without separators: BitConverter gives "0A-FF" for {0x0A, 0xFF}, and
        /// removing the dashes leaves "0AFF". An empty array gives an empty string, and a null
        /// array makes BitConverter throw ArgumentNullException.
        /// </summary>
        public static string ByteArrayToString(byte[] ba)
        {
            return BitConverter.ToString(ba).Replace("-", "");
        }

        /// <summary>
        /// One row of the mapping table; the lookups read type, btrieveFieldType and systemType,
        /// while queryFieldType is stored but not read by the methods here.
        /// </summary>
        private sealed class DataTypeMapping
        {
            public DataTypeMapping()
            {
            }

            public DataTypeMapping(FieldDataTypeEnum type, string queryFieldType, string btrieveFieldType, Type systemType)
            {
                this.type = type;
                this.queryFieldType = queryFieldType;
                this.btrieveFieldType = btrieveFieldType;
                this.systemType = systemType;
            }

            public FieldDataTypeEnum type { get; set; }
            public string queryFieldType { get; set; }
            public string btrieveFieldType { get; set; }
            public Type systemType { get; set; }
        }
    }
}
