/*
 * Turns error conditions into exceptions through one set of entry points. Most overloads build a
 * Core_ExceptionRecord from an HResult code, an ErrSourceID and an ErrMessageID, push the message
 * parameters onto it in order, and pass it to the matching throw_error method. The overloads that
 * take an IErrorRecord forward the caller's record unchanged. Callers pick the overload whose
 * message id expects the number of values they supply; no state is kept between calls.
 */
using fendevio.data.oledb.core;
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.lib.structure.exceptions;
using System;
using throw_error = fendevio.lib.structure.exceptions.throw_error;


namespace fendevio.data.oledb
{
 /////////////////////////////////////////////////////////////////////////
 /// This is a set of methods that are expected to be the only place for
 /// throwing of all exceptions within the perspective of this assembly
 /// scope. The intention for a such approach is in simplification of the
 /// error tracing and fixing as well as describing messages.
 internal static class ThrowSysError
 {
  /// <summary>
  /// HResult codes stamped on the records built here. The disposed and invalid-operation codes are
  /// both E_FAIL, so the code alone cannot tell those two cases apart; the message id has to.
  /// </summary>
  private const HResultCode
   c_ComErrCode__InvalidArg = HResultCode.E_INVALIDARG,
   c_ComErrCode__ArgIsNull = HResultCode.E_POINTER,
   c_ComErrCode__ArgOutOfRange = HResultCode.COR_E_ARGUMENTOUTOFRANGE,
   c_ComErrCode__ObjectWasDisposed = HResultCode.E_FAIL,
   c_ComErrCode__InvalidOperation = HResultCode.E_FAIL,
   c_ComErrCode__OverflowMemSize = HResultCode.E_OUTOFMEMORY,
   c_ComErrCode__NotImplemented = HResultCode.E_NOTIMPL,
   c_ComErrCode__NotSupported = HResultCode.COR_E_NOTSUPPORTED,
   c_ComErrCode__FormatError = HResultCode.COR_E_FORMAT;


  /// <summary>
  /// Forwards a caller-built record with no inner exception, so the argument name is the only extra
  /// detail.
  /// </summary>
  public static void invalid_arg(IErrorRecord err_rec, string arg_name)
  {
   throw_error.invalid_argument(err_rec, arg_name, null);
  }//invalid_arg()


  public static void invalid_arg(IErrorRecord err_rec, string arg_name, Exception innerException)
  {
   throw_error.invalid_argument(err_rec, arg_name, innerException);
  }//invalid_arg()


  /// <summary>
  /// Unlike the other record-taking overloads, no argument name reaches throw_error here; only the
  /// record and the inner exception do.
  /// </summary>
  public static void invalid_arg(IErrorRecord err_rec, Exception innerException) 
  {
   throw_error.invalid_argument(err_rec, innerException);
  }//invalid_arg()


  /// <summary>
  /// The message id takes no parameters, so nothing is pushed and the record carries only code,
  /// source and message.
  /// </summary>
  public static void invalid_arg(
                     Exception innerException, 
                     ErrSourceID src_id, 
                     ErrMessageID msg_id_0
                     )
  { 
   throw_error.invalid_argument(
    new Core_ExceptionRecord(c_ComErrCode__InvalidArg, src_id, msg_id_0),
    innerException
   );
  }//invalid_arg()


  public static void invalid_arg(
                     Exception innerException, 
                     ErrSourceID src_id, 
                     ErrMessageID msg_id_2,
                     string method_name,
                     string arg_name
                     )
  {
   // The message id must expect exactly two values, because only method name and argument name are
   // pushed.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
     c_ComErrCode__InvalidArg, src_id, msg_id_2
   );
   // Push order sets the parameter positions: method name first, then argument name. push returns
   // the record, which allows chaining.
   err_rec.push(method_name).push(arg_name);
   // The argument name goes into the record and is also passed on separately to throw_error.
   throw_error.invalid_argument(err_rec, arg_name, innerException);
  }//invalid_arg()


  public static void invalid_arg(
                     Exception innerException, 
                     ErrSourceID src_id, 
                     ErrMessageID msg_id_3,
                     string method_name,
                     string arg_name,
                     object param1
                     )
  {
   // Three-value form: method name, argument name, then one arbitrary object.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
     c_ComErrCode__InvalidArg, src_id, msg_id_3
   );
   // param1 is an object, so it goes through push_object instead of the typed push used for the
   // two strings.
   err_rec.push(method_name).push(arg_name).push_object(param1);
   throw_error.invalid_argument(err_rec, arg_name, innerException);
  }//invalid_arg()


  public static void invalid_arg(
                     Exception innerException, 
                     ErrSourceID src_id, 
                     ErrMessageID msg_id_5,
                     string method_name,
                     string arg_name,
                     object param1,
                     object param2,
                     object param3
                     )
  { 
   // Five-value form: method name, argument name, then three arbitrary objects in the order given.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
     c_ComErrCode__InvalidArg, src_id, msg_id_5
   );
   err_rec.push(method_name).push(arg_name)
          .push_object(param1).push_object(param2).push_object(param3);
   throw_error.invalid_argument(err_rec, arg_name, innerException);
  }//invalid_arg()


  public static void argument_is_null(
                     ErrSourceID src_id, 
                     string method_name,
                     string arg_name
                     )
  {
   // The message id is fixed, so callers give only the place of the error and the argument name;
   // the code is E_POINTER.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__ArgIsNull, src_id, ErrMessageID.common_err__argument_is_null__2
   );
   err_rec.push(method_name).push(arg_name);
   throw_error.argument_is_null(err_rec, arg_name);
  }//argument_is_null()
 

  /// <summary>
  /// The int-based overload below also ends here through throw_error, with its index widened to
  /// long.
  /// </summary>
  public static void argument_out_of_range(
                     IErrorRecord err_rec,
                     string arg_name,
                     long actualValue
                     )
  {
   throw_error.argument_out_of_range(err_rec, arg_name, actualValue);
  }//argument_out_of_range()


  public static void argument_out_of_range(
                     ErrSourceID src_id,
                     string method_name,
                     string arg_name,
                     int index,
                     int lower_bound,
                     int upper_bound
                     )
  {
   // Builds a record with five values. For example, index 7 outside bounds 0 to 4 pushes method,
   // argument, 7, 0 and 4, in that order.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__ArgOutOfRange, src_id, 
    ErrMessageID.common_err__argument_out_of_range__5
   );
   err_rec.push(method_name).push(arg_name)
          .push(index).push(lower_bound).push(upper_bound);
   // Only the offending index is passed as the actual value; the bounds reach the message only
   // through the record.
   throw_error.argument_out_of_range(err_rec, arg_name, index);
  }//argument_out_of_range()
 

  public static void object_was_disposed(IErrorRecord err_rec, string object_name)
  {
   throw_error.object_disposed(err_rec, object_name);
  }//object_was_disposed()


  public static void object_was_disposed(ErrSourceID src_id)
  {
   // The message takes one value, and that value is the source id itself.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__ObjectWasDisposed, src_id, 
    ErrMessageID.common_err__object_was_disposed__1
   );
   err_rec.push(src_id);
   // The object name is read back from the record instead of being taken from the caller, so it
   // follows the source id.
   string obj_name = err_rec.GetSource(null);
   throw_error.object_disposed(err_rec, obj_name);
  }//object_was_disposed()


  public static void object_was_disposed__cant_exec_method(
                       ErrSourceID src_id,
                       string method_name
                       )
  {
   // A null method name is sent to the one-value disposed message, which needs no method name.
   if (method_name == null)
   {
    object_was_disposed(src_id);
   }//if

   // Two-value message: the source id, then the method that could not run on the disposed object.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__ObjectWasDisposed, src_id,
    ErrMessageID.common_err__object_was_disposed__cant_exec_method__2
   );
   err_rec.push(src_id).push(method_name);
   string obj_name = err_rec.GetSource(null);
   throw_error.object_disposed(err_rec, obj_name);
  }//object_was_disposed__cant_exec_method()


  public static void invalid_operation(IErrorRecord err_rec)
  {
   throw_error.invalid_operation(err_rec, null);
  }//invalid_operation()


  public static void invalid_operation(
                     IErrorRecord err_rec,
                     Exception innerException
                     )
  {
   throw_error.invalid_operation(err_rec, innerException);
  }//invalid_operation()


  /// <summary>
  /// Lets the caller choose the HResult code; the overload below supplies the shared E_FAIL
  /// default.
  /// </summary>
  public static void invalid_operation(
                     HResultCode err_code,
                     ErrSourceID src_id, 
                     ErrMessageID msg_id
                     )
  {
   throw_error.invalid_operation(
    new Core_ExceptionRecord(err_code, src_id, msg_id),
    null
   );
  }//invalid_operation()


  public static void invalid_operation(
                     ErrSourceID src_id, 
                     ErrMessageID msg_id
                     )
  {
   invalid_operation(c_ComErrCode__InvalidOperation, src_id, msg_id);
  }//invalid_operation()


  public static void invalid_operation(
                     ErrSourceID src_id, 
                     ErrMessageID msg_id_1, 
                     object param1
                     )
  {
   // One-value form: the single object is pushed as the only message parameter.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__InvalidOperation, src_id, msg_id_1
   );
   err_rec.push_object(param1);
   throw_error.invalid_operation(err_rec, null);
  }//invalid_operation()


  public static void overflow(IErrorRecord err_rec)
  {
   throw_error.overflow(err_rec, null);
  }//overflow()


  public static void out_of_memory(IErrorRecord err_rec)
  {
   throw_error.out_of_memory(err_rec);
  }//out_of_memory()


  /// <summary>
  /// Reports an overflow while computing a memory size as an out-of-memory error carrying
  /// E_OUTOFMEMORY, and not as an overflow error.
  /// </summary>
  public static void overflow_memory_size(ErrSourceID src_id)
  {
   out_of_memory(new Core_ExceptionRecord(
    c_ComErrCode__OverflowMemSize, src_id, 
    ErrMessageID.common_err__overflow_in_calc_mem_size__0
   ));
  }//overflow_memory_size()


  public static void not_supported(IErrorRecord err_rec)
  {
   throw_error.not_supported(err_rec, null);
  }//not_supported()


  public static void not_supported(ErrSourceID src_id, ErrMessageID msg_id)
  {
   // Builds a parameterless not-supported record and sends it through the record-taking overload,
   // which adds no inner exception.
   not_supported(new Core_ExceptionRecord(c_ComErrCode__NotSupported, src_id,
                                          msg_id));
  }//not_supported()


  public static void not_supported(
                     ErrSourceID src_id, 
                     ErrMessageID msg_id,
                     object arg1
                     )
  {
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__NotSupported, src_id, msg_id
   );
   // The single extra value is pushed as an object before the record is forwarded.
   err_rec.push_object(arg1);
   not_supported(err_rec);
  }//not_supported()


  public static void invalid_cast(Core_ExceptionRecord err_rec)
  {
   // The record's own error code is also passed separately to throw_error.invalid_cast.
   throw_error.invalid_cast(err_rec, err_rec.ErrorCode);
  }//invalid_cast()


  public static void cant_convert_value_between_types(
                     ErrSourceID src_id,
                     Type srcType,
                     Type dstType
                     )
  {
   // Uses the OLE DB code DB_E_CANTCONVERTVALUE directly instead of one of the constants above,
   // and raises the error as an invalid cast.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    HResultCode.DB_E_CANTCONVERTVALUE, src_id, 
    ErrMessageID.common_err__cant_convert_value_with_type_to_req_type_2
   );
   // Source type first, then target type, both as full names. Both types must be non-null, because
   // FullName is read on each.
   err_rec.push(srcType.FullName).push(dstType.FullName);
   invalid_cast(err_rec);
  }//cant_convert_value_between_types()


  public static void format(ErrSourceID src_id, Type dstType)
  {
   // Reuses the type-conversion message, but with the format code and with the source type fixed.
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__FormatError, src_id,
    ErrMessageID.common_err__cant_convert_value_with_type_to_req_type_2
   );
   // The source type is always System.String, so for example an Int32 target reads as a failed
   // conversion from System.String to System.Int32.
   err_rec.push(Structure_TypeCache.TypeOf__System_String.FullName)
          .push(dstType.FullName);
   throw_error.format(err_rec, null);
  }//format()


  public static void method_not_impl(ErrSourceID src_id, string method_name)
  {
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__NotImplemented, src_id, 
    ErrMessageID.common_err__method_not_impl__1
   );
   // The one message parameter is the method name; the source id travels only in the record's
   // source field.
   err_rec.push(method_name);
   throw_error.not_implemented(err_rec, null);
  }//method_not_impl()


  public static void method_not_supported(ErrSourceID src_id, string method_name)
  {
   Core_ExceptionRecord err_rec = new Core_ExceptionRecord(
    c_ComErrCode__NotSupported, src_id, 
    ErrMessageID.common_err__method_not_supported__2
   );
   // The source id is pushed as the first message value through push_object, while the disposed
   // methods above use the typed push.
   err_rec.push_object(src_id).push(method_name);
   throw_error.not_supported(err_rec, null);
  }//method_not_supported()

 }//ThrowSysError

}//fendevio.data.oledb
