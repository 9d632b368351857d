/*
 * Helpers for interpreting COM call failures: a test for the two result codes treated as an
 * unfound object class, extraction of error records from a failed call's error-info object, and a
 * pass-through for mapping exceptions to HRESULTs.
 */
using System;

using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core;
using fendevio.lib.ole_auto;

using ComLib = fendevio.lib.com;

namespace fendevio.data.oledb
{
    internal static class ErrorUtils
    {
        public static bool IsObjectNotFoundErr(HResultCode hr)
        {
            if (hr == HResultCode.REGDB_E_CLASSNOTREG)
                return true;

            if (hr == HResultCode.CO_E_CLASSSTRING)
                return true;

            return false;
        }

        /// <summary>
        /// Returns null when the call left no usable error-info pointer. Otherwise OLE DB error
        /// records are tried first, then a single OLE Automation record, with null if neither can
        /// be built.
        /// </summary>
        public static IErrorRecord[] GetErrorRecords(t_com_call_result call_result)
        {
            t_com_ptr errInfoPtr = call_result.UnkErrorInfo;
            if (errInfoPtr == null)
                return null;

            if ( errInfoPtr.IsInvalid )
                return null;

            Core_DbErrorRecord[] records = Core_DbErrorRecord.TryCreate(call_result.ComApiProvider, errInfoPtr);
            if (records != null)
                return records;

            OleAutoErrorRecord oleAutoRec = OleAutoErrorRecord.TryCreate(call_result.ComApiProvider, call_result.ResultErrorCode, errInfoPtr);
            if (oleAutoRec != null)
                return new IErrorRecord[]{oleAutoRec};

            return null;
        }
        public static HResultCode MapExceptionToHResultCode(Exception exc)
        {
            return ComLib.ErrorUtils.MapExceptionToHResultCode(exc);
        }
    }
}
