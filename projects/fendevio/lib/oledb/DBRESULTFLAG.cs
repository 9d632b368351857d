/*
 * Names the pointer-sized result flag values 0, 1 and 2 as static readonly fields, because IntPtr
 * values cannot be declared as C# constants.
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
    public static class DBRESULTFLAG
    {
        public static readonly IntPtr DEFAULT = IntPtr.Zero;
        public static readonly IntPtr ROWSET = new IntPtr(1);
        public static readonly IntPtr ROW = new IntPtr(2);
    }
}
