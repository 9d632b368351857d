using fendevio.lib.com;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Raises the errors of this namespace through exceptions.throw_error.
internal static class throw_sys_error
{
    /// <summary>
    /// Reported with E_POINTER; the message takes the method name, then the argument name.
    /// </summary>
    public static void argument_is_null( ste_err_src_id src_id, string method_name, string arg_name )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.E_POINTER, src_id, ste_err_msg_id.argument_is_null_2 );
        // Method name first, then argument name; the message reads its arguments in this order.
        err_rec.push( method_name ).push( arg_name );
        // arg_name is used twice: in the message text and as the exception's parameter name.
        exceptions.throw_error.argument_is_null( err_rec, arg_name );
    }

    /// <summary>
    /// The record keeps whatever code it was built with; only argument_is_null forces E_POINTER.
    /// </summary>
    public static void invalid_argument( t_structure_error_record err_rec, string arg_name )
    {
        exceptions.throw_error.invalid_argument( err_rec, arg_name );
    }

    public static void argument_out_of_range( t_structure_error_record err_rec, string arg_name, object actual_value )
    {
        exceptions.throw_error.argument_out_of_range( err_rec, arg_name, actual_value );
    }

    public static void invalid_operation( t_structure_error_record err_rec )
    {
        exceptions.throw_error.invalid_operation( err_rec );
    }

    public static void overflow( t_structure_error_record err_rec )
    {
        // Raised without an inner exception.
        exceptions.throw_error.overflow( err_rec, null );
    }

    public static void format( t_structure_error_record err_rec )
    {
        exceptions.throw_error.format( err_rec, null );
    }
} // class throw_sys_error
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
