/*
 * Exposes a provider, an error-info pointer and an HResultCode, all read-only.
 */
namespace fendevio.lib.com
{
    public interface t_com_call_result
    {
        IComApiProvider ComApiProvider { get; }
        t_com_ptr UnkErrorInfo { get; }
        HResultCode ResultErrorCode { get; }
    }
}
