/*
 * Each method builds one record-carrying exception from exceptions.cs and throws it in the same
 * call. The record, argument name, actual value and inner exception are passed through unchanged.
 * Overloads without an inner exception pass null for it. Only invalid_cast does more than
 * construct and throw: it also sets the HResult explicitly.
 */
using System;

using fendevio.lib.com;

namespace fendevio.lib.structure.exceptions
{
////////////////////////////////////////////////////////////////////////////////
/// Throws the exception of each kind with the given error record. The methods never return.
public static class throw_error
{
    public static void invalid_argument( IErrorRecord err_rec, string arg_name )
    {
        throw new t_argument_exception( err_rec, arg_name, null );
    }

    public static void invalid_argument( IErrorRecord err_rec, string arg_name, Exception innerException )
    {
        throw new t_argument_exception( err_rec, arg_name, innerException );
    }

    /// <summary>
    /// ParamName is null in this overload, so the record alone has to describe which argument
    /// failed.
    /// </summary>
    public static void invalid_argument( IErrorRecord err_rec, Exception innerException )
    {
        throw new t_argument_exception( err_rec, null, innerException );
    }

    public static void argument_is_null( IErrorRecord err_rec, string arg_name )
    {
        throw new t_argument_null_exception( err_rec, arg_name );
    }

    /// <summary>
    /// actual_value may be any object, including null. It ends up in the exception's ActualValue.
    /// </summary>
    public static void argument_out_of_range( IErrorRecord err_rec, string arg_name, object actual_value )
    {
        throw new t_argument_out_of_range_exception( err_rec, arg_name, actual_value );
    }

    public static void object_disposed( IErrorRecord err_rec, string object_name )
    {
        throw new t_object_disposed_exception( err_rec, object_name );
    }

    public static void invalid_operation( IErrorRecord err_rec )
    {
        throw new t_invalid_operation_exception( err_rec, null );
    }

    public static void invalid_operation( IErrorRecord err_rec, Exception innerException )
    {
        throw new t_invalid_operation_exception( err_rec, innerException );
    }

    public static void not_supported( IErrorRecord err_rec )
    {
        throw new t_not_supported_exception( err_rec, null );
    }

    public static void not_supported( IErrorRecord err_rec, Exception innerException )
    {
        throw new t_not_supported_exception( err_rec, innerException );
    }

    public static void not_implemented( IErrorRecord err_rec, Exception innerException )
    {
        throw new t_not_implemented_exception( err_rec, innerException );
    }

    /// <summary>
    /// There is no overload with an inner exception, so InnerException is always null here.
    /// </summary>
    public static void out_of_memory( IErrorRecord err_rec )
    {
        throw new t_out_of_memory_exception( err_rec, null );
    }

    public static void overflow( IErrorRecord err_rec, Exception innerException )
    {
        throw new t_overflow_exception( err_rec, innerException );
    }

    /// <summary>
    /// error_code is the HResult of the raised exception; it can differ from the record's code.
    /// </summary>
    public static void invalid_cast( IErrorRecord err_rec, HResultCode error_code )
    {
        // The exception is constructed first and the code set second. The constructor copies the
        // record's code when it is negative, and the explicit call then overwrites it, so
        // error_code is the HResult that gets thrown.
        t_invalid_cast_exception exc = new t_invalid_cast_exception( err_rec, null );
        exc.Helper__SetErrorCode( error_code );
        throw exc;
    }

    /// <summary>
    /// innerException is required in the signature but may be null.
    /// </summary>
    public static void format( IErrorRecord err_rec, Exception innerException )
    {
        throw new t_format_exception( err_rec, innerException );
    }

    public static void serialization( IErrorRecord err_rec )
    {
        throw new t_serialization_exception( err_rec, null );
    }

    public static void serialization( IErrorRecord err_rec, Exception innerException )
    {
        throw new t_serialization_exception( err_rec, innerException );
    }
} // class throw_error
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure.exceptions
