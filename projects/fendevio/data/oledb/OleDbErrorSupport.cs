//
using fendevio.data.oledb.core;
using fendevio.lib.com;
using fendevio.lib.structure;
 

namespace fendevio.data.oledb
{
    public static class OleDbErrorSupport
    {
        /// <summary>
        /// Checks callResult for null before passing it to ErrorUtils.GetErrorRecords, whose array
        /// is returned as is.
        /// </summary>
        public static IErrorRecord[] GetErrorRecords(t_com_call_result callResult)
        {
            if(callResult == null)      ThrowSysError.argument_is_null(ErrSourceID.OleDbErrorSupport, "GetErrorRecords", "callResult");
            return ErrorUtils.GetErrorRecords(callResult);
        }
    }
}
