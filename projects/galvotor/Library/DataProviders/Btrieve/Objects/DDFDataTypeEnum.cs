/*
 * Numeric type codes for the field types a DDF can describe; the values skip some numbers, such as
 * 6 and 20, so they cannot be treated as a dense range.
 */
namespace galvotor.Library.DataProviders.Btrieve.Objects
{
    /// <summary> Data type codes used in BUTTON files (DDF). </summary>
    public enum DDFDataTypeEnum
    {
        ddf0String = 0,
        ddfInteger = 1,
        ddfFloat = 2,
        ddfDate = 3,
        ddfTime = 4,
        ddfDecimal = 5,
        ddfLogical = 7,
        ddfNumeric = 8,
        ddfBFloat = 9,
        ddfLString = 10,
        ddfZString = 11,
        ddfNotes = 12,
        ddfLVar = 13,
        ddfUnsignBinary = 14,
        ddfAutoInc = 15,
        ddfBit = 16,
        ddfNumericSTS = 17,
        ddfNumericSA = 18,
        ddfVBCurrency = 19,
        ddfLongVarChar = 21,
        ddfLongIntegerDate = 228,
        ddfBinaryIntel = 229,
        ddfNumericAscii = 232,
        ddfMagicDateInt0001 = 233,
        ddfMagicDateInt1901 = 241,
        ddfPascalReal48 = 245,
        ddfVBCurrencyExtended = 254,
        /// <summary>
        /// This code has no case in GetFieldDataTypeFromDDFDataType, so it falls to the default and
        /// yields NotImplemented.
        /// </summary>
        ddf255_Index_Unknown = 255
    }
}
