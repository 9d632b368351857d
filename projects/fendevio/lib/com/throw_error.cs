/*
 * Builds a t_com_error for a failed QueryInterface, or for one that returned a null pointer. It
 * adds the interface name as a message argument and raises the error.
 */
using fendevio.lib.structure.exceptions;

namespace fendevio.lib.com
{
// --------------------
//  throw_error
// --------------------
internal static class throw_error
{
	public static void query_interface(com_err_src_id srcId, string interfaceName, HResultCode errorCode)
	{
		t_com_error err = new t_com_error(errorCode, srcId, com_err_msg_id.cant_query_interface_1);
		err.push(interfaceName);
		err.raise();
	}
	public static void query_interface_returns_null_ptr(com_err_src_id srcId, string interfaceName, HResultCode errorCode)
	{
		t_com_error err = new t_com_error(errorCode, srcId, com_err_msg_id.query_interface_returns_null_ptr_2);
		// The error code is pushed as a second argument, so the message can show it by its
		// readable name.
		err.push(interfaceName).push(errorCode);
		err.raise();
	}
}
	}
