/*
 * Reports internal consistency failures of the OLE DB data provider. Each method builds a
 * Core_ExceptionRecord from a result code, an ErrSourceID and an ErrMessageID, then pushes the
 * message arguments in order. The first four pass the record to the structure library's
 * serialization or object-disposed helpers; the rest pass it to ThrowSysError.invalid_operation.
 * For every message ID used here, the numeric suffix equals the number of values pushed, so adding
 * or removing a push means changing the message ID and its resource text together. Most methods
 * also push src_id as the first argument.
 */
#pragma warning disable

using System;

using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core;
using System.Data;

namespace fendevio.data.oledb
{
    internal static class ThrowBugCheck
    {
        /// <summary>
        /// The three deserialization checks use COR_E_SERIALIZATION and no inner exception; the
        /// null is typed as Exception so the call binds to a parameter of that type.
        /// </summary>
        public static void deserialization__wrong_state(ErrSourceID src_id, string check_point)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.COR_E_SERIALIZATION, src_id, ErrMessageID.bug_check__deserialization__wrong_state_2);
            rec.push(src_id).push(check_point);
            fendevio.lib.structure.exceptions.throw_error.serialization(rec, null as Exception);
        }
        public static void deserialization__null_obj_ptr(ErrSourceID src_id, string prop_name)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.COR_E_SERIALIZATION, src_id, ErrMessageID.bug_check__deserialization__null_obj_ptr_2);
            rec.push(src_id).push(prop_name);
            fendevio.lib.structure.exceptions.throw_error.serialization(rec, null as Exception);
        }
        /// <summary>
        /// index is pushed as a plain int after the source and property name, giving three
        /// arguments for the _3 message.
        /// </summary>
        public static void deserialization__null_item_ptr(ErrSourceID src_id, string prop_name, int index)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.COR_E_SERIALIZATION, src_id, ErrMessageID.bug_check__deserialization__null_item_ptr_3);
            rec.push(src_id).push(prop_name).push(index);
            fendevio.lib.structure.exceptions.throw_error.serialization(rec, null as Exception);
        }
        /// <summary>
        /// Besides being the last message argument, object_name is also passed to
        /// throw_error.object_disposed on its own, next to the record.
        /// </summary>
        public static void common__object_was_disposed(ErrSourceID src_id, string method_name, string point_name, string object_name)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__common_object_was_disposed_4);
            rec.push(src_id).push(method_name).push(point_name).push(object_name);
            fendevio.lib.structure.exceptions.throw_error.object_disposed(rec, object_name);
        }
        /// <summary>
        /// method_name and point_name here, and place and point in later methods, are free-text
        /// locators pushed into the message; nothing in this class validates them.
        /// </summary>
        public static void own_parameter_not_found(ErrSourceID src_id, string method_name, string point_name, string parameter_name)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__own_parameter_not_found_4);
            rec.push(src_id).push(method_name).push(point_name).push(parameter_name);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// param_direction is pushed as the enum value itself, not as text.
        /// </summary>
        public static void unk_param_direction(ErrSourceID src_id, string method_name, string point_name, string param_name, ParameterDirection param_direction)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__unk_parameter_direction_5);
            rec.push(src_id).push(method_name).push(point_name).push(param_name).push(param_direction);
            ThrowSysError.invalid_operation(rec);
        }
        public static void unk_param_bind_direction(ErrSourceID src_id, string method_name, string point_name, string param_name, nuint param_ordinal, DBPARAMIO bind_direction)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__unk_parameter_bind_direction_6);
            rec.push(src_id).push(method_name).push(point_name).push(param_name).push(param_ordinal).push(bind_direction);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// The seven arguments go in signature order, with actual_size before reserved_size;
        /// swapping the pushes would swap the two numbers in the text.
        /// </summary>
        public static void bind_service__different_size_of_actual_and_reserved_space_for_param_input_data(ErrSourceID src_id, string method_name, string point, string param_name, nuint param_ordinal, nuint actual_size, nuint reserved_size)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__different_size_of_actual_and_reserved_space_for_param_input_data_7);
            rec.push(src_id).push(method_name).push(point).push(param_name).push(param_ordinal).push(actual_size).push(reserved_size);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// Uses E_UNEXPECTED, unlike the neighbouring checks, which use E_FAIL.
        /// </summary>
        public static void unexpected_call__method_not_implemented(ErrSourceID src_id, string method_name)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_UNEXPECTED, src_id, ErrMessageID.bug_check__unexpected_call__method_not_implemented_2);
            rec.push(src_id).push(method_name);
            ThrowSysError.invalid_operation(rec);
        }
        public static void unexpected_mt_issue(ErrSourceID src_id, string method_name, string point)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__unexpected_mt_issue_3);
            rec.push(src_id).push(method_name).push(point);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// Nothing is pushed, matching the _0 message; the source is fixed to OleDbConnection
        /// instead of being a parameter.
        /// </summary>
        public static void cant_enlist_trans__null_ptr_to_dtc()
        {
            ThrowSysError.invalid_operation(new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_enlist_trans__bug_check__got_null_ptr_to_dtc_0));
        }

        /// <summary>
        /// Only the full name of the offending value's runtime type is pushed, or #NULL when it is
        /// null, so the value itself never reaches the message. src_id is not pushed here.
        /// </summary>
        public static void unexpected_type_of_providerProgID(ErrSourceID src_id, Object ProviderProgID)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__unexpected_type_of_providerProgID_1);
            if (ProviderProgID == null)
                rec.push("#NULL");
            else
            {
                Type type = ProviderProgID.GetType();
                rec.push(type.FullName);
            }
            ThrowSysError.invalid_operation(rec);
        }
        public static void null_ptr_to_object(ErrSourceID src_id, string place, string point, string object_name)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__null_ptr_to_object_4);
            rec.push(src_id).push(place).push(point).push(object_name);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// obj and expected_type must be non-null, since obj.GetType() and expected_type.FullName
        /// are evaluated while the record is built.
        /// </summary>
        public static void bad_object_type(ErrSourceID src_id, string place, string point, string object_name, Object obj, Type expected_type)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__bad_object_type_6);
            rec.push(src_id).push(place).push(point).push(object_name).push(obj.GetType().FullName).push(expected_type.FullName);
            ThrowSysError.invalid_operation(rec);
        }


        public static void column_value_not_defined(ErrSourceID src_id, string place, string point, string column_name)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__column_value_not_defined__4);
            rec.push(src_id).push(place).push(point).push(column_name);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// innerException travels with the record, so the conversion failure that led here is kept
        /// as the cause. value_type and expected_type are reduced to their full names and must be
        /// non-null.
        /// </summary>
        public static void cant_convert_column_value(ErrSourceID src_id, string place, string point, string column_name, Type value_type, Type expected_type, Exception innerException)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.Core_Connection__Opened, ErrMessageID.bug_check__cant_convert_column_value__6);
            rec.push(src_id).push(place).push(point).push(column_name).push(value_type.FullName).push(expected_type.FullName);
            ThrowSysError.invalid_operation(rec, innerException);
        }
        /// <summary>
        /// Both wrong_column_value overloads share one message through the helper: the null case
        /// passes a null object, and the Int16 case passes the boxed number.
        /// </summary>
        public static void wrong_column_value__null(ErrSourceID src_id, string place, string point, string column_name)
        {
            helper__wrong_column_value(src_id, place, point, column_name, null);
        }
        public static void wrong_column_value__int16(ErrSourceID src_id, string place, string point, string column_name, Int16 value)
        {
            helper__wrong_column_value(src_id, place, point, column_name, value);
        }
        public static void wrong_column_type(ErrSourceID src_id, string place, string point, string column_name, Type column_type, Type expected_type)
        {
            // column_type and expected_type are pushed as full names, so both must be non-null.
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.Core_Connection__Opened, ErrMessageID.bug_check__wrong_column_type__6);
            rec.push(src_id).push(place).push(point).push(column_name).push(column_type.FullName).push(expected_type.FullName);
            ThrowSysError.invalid_operation(rec);
        }
        public static void wrong_column_value_type(ErrSourceID src_id, string place, string point, string column_name, Type value_type, Type expected_type)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.Core_Connection__Opened, ErrMessageID.bug_check__wrong_column_value_type__6);
            rec.push(src_id).push(place).push(point).push(column_name).push(value_type.FullName).push(expected_type.FullName);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// type must be non-null; only its full name is pushed.
        /// </summary>
        public static void Activator_CreateInstance_return_null_ptr(ErrSourceID src_id, string place, string point, Type type)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__Activator_CreateInstance_return_null_ptr_4);
            rec.push(src_id).push(place).push(point).push(type.FullName);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// The record's own code stays E_FAIL; errorCode, the code the COM method actually
        /// returned, is only a message argument.
        /// </summary>
        public static void ComInterfaceMethodReturnUnexpectedResultCode( ErrSourceID errSrcID, string place, string point, string interfaceName, string methodName, HResultCode errorCode)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, errSrcID, ErrMessageID.bug_check__com_interface_method_return_unexpected_result_code_6);
            rec.push(errSrcID).push(place).push(point).push(interfaceName).push(methodName).push(errorCode);
            ThrowSysError.invalid_operation(rec);
        }

        /// <summary>
        /// No source ID is pushed here; the message gets the expected count and then the actual
        /// count.
        /// </summary>
        public static void ReadPropValues__GetWrongCount( ErrSourceID errSrcID, int expected_Count, int actual_Count)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, errSrcID, ErrMessageID.bug_check__read_prop_values__get_wrong_count_2);
            rec.push(expected_Count).push(actual_Count);
            ThrowSysError.invalid_operation(rec);
        }
        public static void ReadPropValue__GetWrongCount( ErrSourceID errSrcID, Guid propGuid, uint propId, int count)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, errSrcID, ErrMessageID.bug_check__read_prop_value__get_wrong_count_3);
            rec.push(propGuid).push(propId).push(count);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// Splits the TDBPropertyID into its guid and id and delegates, so both overloads build the
        /// same record.
        /// </summary>
        public static void ReadPropValue__GetWrongCount( ErrSourceID errSrcID, TDBPropertyID propID, int count)
        {
            ReadPropValue__GetWrongCount(errSrcID, propID.guid, propID.id, count);
        }
        /// <summary>
        /// Pushed in the order expected GUID, expected id, actual GUID, actual id.
        /// </summary>
        public static void ReadPropValue__GetValueWithWrongID(ErrSourceID errSrcID, Guid expected_propGuid, uint expected_propId, Guid actual_propGuid, uint actual_propId)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, errSrcID, ErrMessageID.bug_check__read_prop_value__get_value_with_wrong_id_4);
            rec.push(expected_propGuid).push(expected_propId).push(actual_propGuid).push(actual_propId);
            ThrowSysError.invalid_operation(rec);
        }
        /// <summary>
        /// Same split-and-delegate form as the count overload above, applied to both IDs.
        /// </summary>
        public static void ReadPropValue__GetValueWithWrongID(ErrSourceID errSrcID, TDBPropertyID expected_propID, TDBPropertyID actual_propID)
        {
            ReadPropValue__GetValueWithWrongID(errSrcID, expected_propID.guid, expected_propID.id, actual_propID.guid, actual_propID.id);
        }

        /// <summary>
        /// value travels as object through push_object, which serves both the null caller and the
        /// boxed Int16 caller.
        /// </summary>
        private static void helper__wrong_column_value(ErrSourceID src_id, string place, string point, string column_name, Object value)
        {
            Core_ExceptionRecord rec = new Core_ExceptionRecord(HResultCode.E_FAIL, src_id, ErrMessageID.bug_check__wrong_column_value__5);
            rec.push(src_id).push(place).push(point).push(column_name).push_object(value);
            ThrowSysError.invalid_operation(rec);
        }
    }
}
