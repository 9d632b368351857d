/*
 * Field types the provider handles, with NotImplemented as the fallback for DDF codes it cannot
 * map.
 */
namespace galvotor.Library.DataProviders.Btrieve.Objects
{
    public enum FieldDataTypeEnum
    {
        Char_ddfString_TypeCode0,
        Integer_ddfInteger_4bytes_TypeCode1,
        Double_ddfFloat_8bytes_TypeCode2,
        Date_ddfDate_4bytes_TypeCode3,
        TinyInt_ddfInteger_1byte_TypeCode1 = 101,
        SmallInt_ddfInteger_2bytes_TypeCode1 = 201,
        UInteger_ddfUnsignedBinary_4bytes_TypeCode14 = 301,
        VarChar_ddfLongVarChar_8bytes_TypeCode21 = 100,
        Char_ddfString_TypeCode0_TrimEnd = 9000,
        Double_ddfFloat_8bytes_TypeCode2_AsIntString = 9001,
        RecordIndex = 9002,
        /// <summary>
        /// Has no mapping table entry, so the name and system type lookups throw for it.
        /// </summary>
        NotImplemented = 9999
    }
}
