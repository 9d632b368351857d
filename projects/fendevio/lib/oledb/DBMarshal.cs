/*
 * Pointer-sized read and write helpers for DB_UPARAMS values, following the same pattern as the
 * DBLENGTH accessors: the offset overloads move the address with MakePtr and delegate to the
 * Direct methods. The class also exposes the DBTYPE ARRAY modifier as a constant.
 */
using System;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using tagDBDATE = fendevio.lib.oledb.tagDBDATE;
using tagDBTIME = fendevio.lib.oledb.tagDBTIME;
using tagDBTIME2 = fendevio.lib.oledb.tagDBTIME2;
using tagDBTIMESTAMP = fendevio.lib.oledb.tagDBTIMESTAMP;
using tagDBTIMESTAMPOFFSET = fendevio.lib.oledb.tagDBTIMESTAMPOFFSET;

namespace fendevio.lib.oledb
{
    public static partial class DBMarshal
    {
        /// <summary>
        /// The ARRAY modifier bit of the DBTYPE codes.
        /// </summary>
        public const DBTypeCode DBTYPE_ARRAY = DBTypeCode.ARRAY;

        /// <summary>
        /// DB_UPARAMS is stored at native pointer width: 4 bytes in a 32-bit process and 8 in a
        /// 64-bit one.
        /// </summary>
        public static void DirectWrite__DB_UPARAMS(IntPtr ptr, nuint value)
        {
            ptr.DirectWriteUIntPtr(value);
        }
        
        public static void Write__DB_UPARAMS(IntPtr ptr, ushort offset, nuint value)
        {
            DirectWrite__DB_UPARAMS(ptr.MakePtr(offset), value);
        }
        
        public static void Write__DB_UPARAMS(IntPtr ptr, nuint offset, nuint value)
        {
            DirectWrite__DB_UPARAMS(ptr.MakePtr(offset), value);
        }
        
        public static nuint DirectRead__DB_UPARAMS(IntPtr ptr)
        {
            return ptr.DirectReadUIntPtr();
        }
        
        public static nuint Read__DB_UPARAMS(IntPtr ptr, ushort offset)
        {
            return DirectRead__DB_UPARAMS(ptr.MakePtr(offset));
        }
        
        public static nuint Read__DB_UPARAMS(IntPtr ptr, nuint offset)
        {
            return DirectRead__DB_UPARAMS(ptr.MakePtr(offset));
        }
    }
}
