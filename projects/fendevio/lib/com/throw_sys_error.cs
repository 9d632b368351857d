/*
 * Routes COM-library error records to the general throw helpers of the structure exceptions
 * library. It also builds records itself for null arguments, memory-size overflow and disposed
 * objects. The disposed-object methods also pass along the source text taken from the record.
 */
namespace fendevio.lib.com
{
// --------------------
//  throw_sys_error
// --------------------
internal static class throw_sys_error
{
	private const	HResultCode		c_ComErrCode__ObjectWasDisposed = HResultCode.E_FAIL;
	public static void invalid_arg(t_com_error_record err_rec, string arg_name)
	{
		fendevio.lib.structure.exceptions.throw_error.invalid_argument(err_rec, arg_name);
	}
	public static void argument_out_of_range(t_com_error_record err_rec, string arg_name, object actual_value)
	{
		fendevio.lib.structure.exceptions.throw_error.argument_out_of_range(err_rec, arg_name, actual_value);
	}
	/// <summary>
	/// Uses E_POINTER, and pushes the method name and then the argument name as message arguments.
	/// The argument name is also passed to the helper on its own.
	/// </summary>
	public static void argument_is_null(com_err_src_id src_id, string method_name, string arg_name)
	{
		t_com_error_record err_rec = new t_com_error_record(HResultCode.E_POINTER, src_id, com_err_msg_id.argument_is_null_2);
		err_rec.push(method_name).push(arg_name);
		fendevio.lib.structure.exceptions.throw_error.argument_is_null(err_rec, arg_name);
	}
	public static void out_of_memory(t_com_error_record err_rec)
	{
		fendevio.lib.structure.exceptions.throw_error.out_of_memory(err_rec);
	}
	/// <summary>
	/// Reports an overflow in a memory-size calculation as an out-of-memory error with
	/// E_OUTOFMEMORY and no message arguments.
	/// </summary>
	public static void overflow_of_memory_size(com_err_src_id src_id)
	{
		t_com_error_record err_rec = new t_com_error_record(HResultCode.E_OUTOFMEMORY, src_id, com_err_msg_id.overflow_in_calc_mem_size_0);
		out_of_memory(err_rec);
	}
	public static void invalid_operation(t_com_error_record err_rec)
	{
		fendevio.lib.structure.exceptions.throw_error.invalid_operation(err_rec);
	}
	public static void not_supported(t_com_error_record err_rec)
	{
		fendevio.lib.structure.exceptions.throw_error.not_supported(err_rec);
	}
	public static void object_was_disposed(com_err_src_id src_id)
	{
		t_com_error_record err_rec = new t_com_error_record(HResultCode.E_FAIL, src_id, com_err_msg_id.common_err__object_was_disposed__1);
		err_rec.push(src_id);
		// The source text is read from the record with a null culture ID and handed to
		// object_disposed together with the record.
		string src = err_rec.GetSource(null);
		fendevio.lib.structure.exceptions.throw_error.object_disposed(err_rec, src);
	}
	public static void object_was_disposed__cant_exec_method(com_err_src_id src_id, string method_name)
	{
		// A null method name falls back to the plain disposed-object message, which has no method
		// argument.
		if (method_name == null)
		{
			object_was_disposed(src_id);
			return;
		}
		t_com_error_record err_rec = new t_com_error_record(HResultCode.E_FAIL, src_id, com_err_msg_id.common_err__object_was_disposed__cant_exec_method__2);
		err_rec.push(src_id).push(method_name);
		string src = err_rec.GetSource(null);
		fendevio.lib.structure.exceptions.throw_error.object_disposed(err_rec, src);
	}
}
	}
