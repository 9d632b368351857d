/*
 * Writes one bound value into an OLE DB data buffer. Each public method first writes the status
 * and length fields of the header at obBase and then the value at the header's value offset, all
 * relative to pData. The methods differ only in the type and width of the value written. Decimals
 * and the three timestamp and time structures go through DBMarshal's AlignMemory__ writers; the
 * other types go through MarshalHelper. The caller must pass a buffer large enough for the header
 * at obBase. Status and length are written exactly as given, so a status such as S_ISNULL still
 * gets the value field written too.
 */
using System;
using fendevio.lib.interop;
using fendevio.lib.structure;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// Writes one bound value into a data buffer laid out by DBBINDDATAHEADER: the status, the
    /// length and the value, at the offsets of the header that starts at obBase.
    /// </summary>
    public static class DBBindDataWriter
    {
        /// <summary>
        /// Status and length offsets come from DBStructProps, so every writer lays out the header
        /// the same way. For obBase 32, status lands at 32 + OffsetOf__Status and length at 32 +
        /// OffsetOf__Length.
        /// </summary>
        private static void Helper__WriteHeader(IntPtr pData, nuint obBase, DBSTATUS status, nuint length)
        {
            DBMarshal.Write__DBSTATUS(pData, UIntPtrUtils.Add(obBase, DBStructProps.DBBINDDATAHEADER.OffsetOf__Status), status);
            DBMarshal.Write__DBLENGTH(pData, UIntPtrUtils.Add(obBase, DBStructProps.DBBINDDATAHEADER.OffsetOf__Length), length);
        }

        /// <summary>
        /// Offsets are added as nuint with UIntPtrUtils.Add, and the value sits at obBase +
        /// OffsetOf__Value. For obBase 32 that is 32 + OffsetOf__Value.
        /// </summary>
        private static nuint Helper__ValueOffset(nuint obBase)
        {
            return UIntPtrUtils.Add(obBase, DBStructProps.DBBINDDATAHEADER.OffsetOf__Value);
        }

        /// <summary>
        /// length is not derived from the size of value; it is written into the header exactly as
        /// passed. This holds for every writer below.
        /// </summary>
        public static void I1(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, sbyte value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteInt8(pData, Helper__ValueOffset(obBase), value);
        }

        public static void I2(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, short value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteInt16(pData, Helper__ValueOffset(obBase), value);
        }

        public static void I4(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, int value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteInt32(pData, Helper__ValueOffset(obBase), value);
        }

        public static void I8(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, long value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteInt64(pData, Helper__ValueOffset(obBase), value);
        }

        public static void UI1(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, byte value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteUInt8(pData, Helper__ValueOffset(obBase), value);
        }

        public static void UI2(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, ushort value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteUInt16(pData, Helper__ValueOffset(obBase), value);
        }

        public static void UI4(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, uint value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteUInt32(pData, Helper__ValueOffset(obBase), value);
        }

        public static void UI8(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, ulong value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteUInt64(pData, Helper__ValueOffset(obBase), value);
        }

        public static void R4(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, float value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteSingle(pData, Helper__ValueOffset(obBase), value);
        }

        public static void R8(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, double value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteDouble(pData, Helper__ValueOffset(obBase), value);
        }

        /// <summary>
        /// Unlike the integer and floating-point writers above, the decimal is written through
        /// DBMarshal's AlignMemory__ writer, as are the three time structures below.
        /// </summary>
        public static void DECIMAL(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, decimal value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            DBMarshal.AlignMemory__WriteDecimal(pData, Helper__ValueOffset(obBase), value);
        }

        /// <summary>
        /// The Guid is written as its 16 bytes at the value offset.
        /// </summary>
        public static void GUID(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, Guid value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteGuid(pData, Helper__ValueOffset(obBase), value);
        }

        public static void DBTIMESTAMP(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, tagDBTIMESTAMP value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            DBMarshal.AlignMemory__WriteDBTimeStamp(pData, Helper__ValueOffset(obBase), value);
        }

        public static void DBTIMESTAMPOFFSET(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, tagDBTIMESTAMPOFFSET value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            DBMarshal.AlignMemory__WriteDBTimeStampOffset(pData, Helper__ValueOffset(obBase), value);
        }

        public static void DBTIME2(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, tagDBTIME2 value)
        {
            Helper__WriteHeader(pData, obBase, status, length);
            DBMarshal.AlignMemory__WriteDBTime2(pData, Helper__ValueOffset(obBase), value);
        }

        /// <summary>
        /// A pointer value (BYREF data, a SAFEARRAY); length is the length of the data it points to.
        /// </summary>
        public static void PTR(IntPtr pData, nuint obBase, DBSTATUS status, nuint length, IntPtr value)
        {
            // Only the pointer-sized address is written into the buffer; the data it points to is
            // not copied.
            Helper__WriteHeader(pData, obBase, status, length);
            MarshalHelper.WriteIntPtr(pData, Helper__ValueOffset(obBase), value);
        }
    }
}
