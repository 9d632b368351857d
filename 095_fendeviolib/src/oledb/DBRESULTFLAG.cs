using System;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using tagDBBINDING = fendevio.lib.oledb.tagDBBINDING;
using tagDBCOLUMNINFO = fendevio.lib.oledb.tagDBCOLUMNINFO;
using tagDBOBJECT = fendevio.lib.oledb.tagDBOBJECT;
using _FILETIME = fendevio.lib.oledb._FILETIME;
using _DWORDLONG = fendevio.lib.oledb._DWORDLONG;
using LARGE_INTEGER = fendevio.lib.oledb.LARGE_INTEGER;
using ULONGLONG = fendevio.lib.oledb.ULONGLONG;
using _ULARGE_INTEGER = fendevio.lib.oledb._ULARGE_INTEGER;
using ULARGE_INTEGER = fendevio.lib.oledb.ULARGE_INTEGER;
using UUID = fendevio.lib.oledb.UUID;
using OLECHAR = fendevio.lib.oledb.OLECHAR;
using _GUID = fendevio.lib.oledb._GUID;
using _ULUUID = fendevio.lib.oledb._ULUUID;
using _CLSID = fendevio.lib.oledb._CLSID;
using GUID = fendevio.lib.oledb.GUID;
using CLSID = fendevio.lib.oledb.CLSID;
using IID = fendevio.lib.oledb.IID;
using _FMTID = fendevio.lib.oledb._FMTID;
using FMTID = fendevio.lib.oledb.FMTID;
using _DBID = fendevio.lib.oledb._DBID;
using CHAPTERID = fendevio.lib.oledb.CHAPTERID;
using tagDBCOLUMNINFO_1_4 = fendevio.lib.oledb.tagDBCOLUMNINFO_1_4;
using DECIMAL = fendevio.lib.oledb.tagDB_DECIMAL;
using SYSTEMTIME = fendevio.lib.oledb.tagSYSTEMTIME;
using TIME_ZONE_INFORMATION = fendevio.lib.oledb.tagTIME_ZONE_INFORMATION;
using _TIME_ZONE_INFORMATION = fendevio.lib.oledb._TIME_ZONE_INFORMATION;
using tagDBDATE = fendevio.lib.oledb.tagDBDATE;
using tagDBTIME = fendevio.lib.oledb.tagDBTIME;
using tagDBTIME2 = fendevio.lib.oledb.tagDBTIME2;
using tagDBTIMESTAMP = fendevio.lib.oledb.tagDBTIMESTAMP;
using tagDBTIMESTAMPOFFSET = fendevio.lib.oledb.tagDBTIMESTAMPOFFSET;
using tagDBPARAMBINDINFO = fendevio.lib.oledb.tagDBPARAMBINDINFO;
using DB_LORDINAL = fendevio.lib.oledb.DB_LORDINAL;
using DB_UPARAMS = fendevio.lib.oledb.DB_UPARAMS;
using tagDBPROPINFOSET = fendevio.lib.oledb.tagDBPROPINFOSET;
using tagDBPROPINFO = fendevio.lib.oledb.tagDBPROPINFO;
using tagDBPROPINFOSET_C = fendevio.lib.oledb.tagDBPROPINFOSET_C;
using tagDBPROPINFO_C = fendevio.lib.oledb.tagDBPROPINFO_C;
using tagDBPROPINFOSET_P = fendevio.lib.oledb.tagDBPROPINFOSET_P;
using tagDBPROPINFO_P = fendevio.lib.oledb.tagDBPROPINFO_P;
using tagDBPROPINFOSET_PLUS = fendevio.lib.oledb.tagDBPROPINFOSET_PLUS;
using tagDBPROPINFO_PLUS = fendevio.lib.oledb.tagDBPROPINFO_PLUS;
using tagDBPROPINFOSET_R = fendevio.lib.oledb.tagDBPROPINFOSET_R;
using tagDBPROPINFO_R = fendevio.lib.oledb.tagDBPROPINFO_R;
using tagDBPROP = fendevio.lib.oledb.tagDBPROP;
using tagDBPROPSET = fendevio.lib.oledb.tagDBPROPSET;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// Result-kind values are kept as IntPtr so they can be passed unchanged into pointer-sized
    /// flag arguments. They are readonly fields rather than constants, so compare them with ==
    /// instead of using them as case labels.
    /// </summary>
    public static class DBRESULTFLAG
    {
        /// <summary>
        /// Zero, the same value an untouched pointer-sized slot already holds.
        /// </summary>
        public static readonly IntPtr DEFAULT = new IntPtr(0);
        /// <summary>
        /// ROWSET and ROW must stay 1 and 2, because the native side interprets these numbers.
        /// Renumbering them changes what is requested.
        /// </summary>
        public static readonly IntPtr ROWSET = new IntPtr(1);
        public static readonly IntPtr ROW = new IntPtr(2);
    }
}
