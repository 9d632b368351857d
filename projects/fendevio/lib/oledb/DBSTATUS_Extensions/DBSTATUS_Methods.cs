/*
 * Extension methods that let a DBSTATUS value be tested as ok, failed or succeeded. Each one only
 * forwards the value to the matching CommonUtils check.
 */
namespace fendevio.lib.oledb.DBSTATUS_Extensions
{
    public static class DBSTATUS_Methods
    {
        public static bool ok(this DBSTATUS status)
        {
            return CommonUtils.DBStatus_IsOk(status);
        }

        public static bool failed(this DBSTATUS status)
        {
            return CommonUtils.DBStatus_IsFailed(status);
        }

        public static bool succeeded(this DBSTATUS status)
        {
            return CommonUtils.DBStatus_IsSucceeded(status);
        }

    } // eo public static class DBSTATUS_Methods

} // eo namespace fendevio.lib.oledb.DBSTATUS_Extensions
