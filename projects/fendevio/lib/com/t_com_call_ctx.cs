/*
 * Declares a provider accessor and two hooks, the second receiving an HResultCode.
 */
namespace fendevio.lib.com
{
    public interface t_com_call_ctx
    {
        IComApiProvider ComApiProvider { get; }

        void EvBeforeCall();

        void EvAfterCall(HResultCode result_error_code);
    }
}
