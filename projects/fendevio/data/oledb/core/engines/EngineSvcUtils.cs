/*
 * Looks up an engine service by ID and narrows it to the interface the caller asks for. When the
 * provider has no such service, or the service lacks that interface, it builds a bug-check error
 * record and passes it to ThrowSysError.invalid_operation.
 */
using fendevio.lib.com;
using fendevio.lib.structure;



namespace fendevio.data.oledb.core.engines
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591


internal static class EngineSvcUtils
{
public static T QuerySvc<T>(EngineSvcProvider Svcs, System.Guid SvcID)
    where T: class, EngineSvc
{
EngineSvc? tmp = Svcs.QuerySvc(SvcID);
if (tmp == null)
    {
    var error_record = new Core_ExceptionRecord(HResultCode.E_FAIL
        , ErrSourceID.common , ErrMessageID.bug_check__engine_svc_not_supported_1
        );
    error_record.push(SvcID);
    ThrowSysError.invalid_operation(error_record);
    }

var tmp2 = tmp as T;
if (tmp2 == null)
    {
    var error_record = new Core_ExceptionRecord(HResultCode.E_FAIL

        , ErrSourceID.common
        , ErrMessageID.bug_check__engine_svc_not_supported_req_interface_2
        );
    // This record carries both the ID and the requested type's full name, in the order the
    // two-argument message expects.
    error_record.push(SvcID).push(typeof(T).FullName);
    ThrowSysError.invalid_operation(error_record);
    }


return tmp2;
}
}//end class


}//end namespace
