using fendevio.lib.com;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// Checks of OLE DB status values.
    /// </summary>
    public static class CommonUtils
    {
        public static bool DBStatus_IsOk(DBSTATUS status)
        {
            return status == DBSTATUS.S_OK;
        }

        /// <summary>
        /// The DBSTATUS_S_* values.
        /// </summary>
        public static bool DBStatus_IsSucceeded(DBSTATUS status)
        {
            switch (status)
            {
                case DBSTATUS.S_OK:
                case DBSTATUS.S_ISNULL:
                case DBSTATUS.S_TRUNCATED:
                case DBSTATUS.S_DEFAULT:
                case DBSTATUS.S_CELLEMPTY:
                case DBSTATUS.S_IGNORE:
                case DBSTATUS.S_CANNOTDELETESOURCE:
                case DBSTATUS.S_ALREADYEXISTS:
                    return true;
            }
            return false;
        }

        public static bool DBStatus_IsFailed(DBSTATUS status)
        {
            return !DBStatus_IsSucceeded(status);
        }

        /// <summary>
        /// The HRESULT for the status of one property: S_OK, DB_E_NOTSUPPORTED for an unsupported
        /// property, DB_E_ERRORSOCCURRED for any other failure.
        /// </summary>
        public static HResultCode MapDBPropStatusToHResult(DBPROPSTATUS status)
        {
            switch (status)
            {
                case DBPROPSTATUS.OK:
                    return HResultCode.S_OK;
                case DBPROPSTATUS.NOTSUPPORTED:
                    return HResultCode.DB_E_NOTSUPPORTED;
            }
            return HResultCode.DB_E_ERRORSOCCURRED;
        }
    }
}
