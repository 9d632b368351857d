/*
 * Raises the provider's regular errors. Failures tied to a COM call or an OLE DB property build an
 * OleDbException, push the message arguments and raise it. Argument errors and the duplicated-name
 * case build a Core_ExceptionRecord instead and hand it to ThrowSysError.invalid_arg or
 * invalid_operation. In each method, the numeric suffix of the message ID equals the number of
 * values pushed, counting every push2 of a property ID as two.
 */
#pragma warning disable

using System;

using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core;

namespace fendevio.data.oledb
{
    internal static class ThrowError
    {
        /// <summary>
        /// The exception is created from the whole call result. One error entry is then added with
        /// the call's own result code and the caller's source and message.
        /// </summary>
        public static void ProviderError(t_com_call_result call_result, ErrSourceID src_id, ErrMessageID msg_id)
        {
            var exc = new OleDbException(call_result);
            exc.add_error(call_result.ResultErrorCode, src_id, msg_id);
            exc.raise();
        }
        /// <summary>
        /// The exception's code is the failed QueryInterface result itself.
        /// QueryInterfaceReturnNullPtr below instead uses E_FAIL and pushes query_hr as a message
        /// argument.
        /// </summary>
        public static void CantQueryInterface(ErrSourceID src_id, string interface_name, HResultCode query_hr)
        {
            OleDbException exc = new OleDbException(query_hr, src_id, ErrMessageID.com_err__cant_query_interface_1);
            exc.push(interface_name).raise();
        }
        public static void QueryInterfaceReturnNullPtr(ErrSourceID src_id, string interface_name, HResultCode query_hr)
        {
            OleDbException exc = new OleDbException(HResultCode.E_FAIL, src_id, ErrMessageID.com_err__query_interface_returns_null_ptr_2);
            exc.push(interface_name).push(query_hr).raise();
        }
        /// <summary>
        /// Both metadata restriction errors name restrictionValues as the offending argument. The
        /// first pushes the value as given; the second pushes only the full name of its runtime
        /// type, so restrictionValue must be non-null there.
        /// </summary>
        public static void ArgError__InvalidMetaDataCollectionRestrictionValue(string MetaDataCollectionName, string RestrictionColumnName, string RestrictionValue)
        {
            Core_ExceptionRecord exc = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENT, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__invalid_restr_value_for_metadata_collection_3);
            exc.push(MetaDataCollectionName).push(RestrictionColumnName).push(RestrictionValue);
            ThrowSysError.invalid_arg(exc, "restrictionValues");
        }
        public static void ArgError__InvalidMetaDataCollectionRestrictionValueType(string collectionName, string restrictionName, object restrictionValue)
        {
            Core_ExceptionRecord exc = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENT, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__invalid_restr_value_type_for_metadata_collection_3);
            exc.push(collectionName).push(restrictionName).push(restrictionValue.GetType().FullName);
            ThrowSysError.invalid_arg(exc, "restrictionValues");
        }
        /// <summary>
        /// argName is used twice: as a message argument and as the parameter name given to
        /// invalid_arg.
        /// </summary>
        public static void ArgError__NullPtrToComObject(ErrSourceID srcId, string methodName, string argName)
        {
            Core_ExceptionRecord exc = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENT, srcId, ErrMessageID.common_err__arg_err__null_ptr_to_COM_object_2);
            exc.push(methodName).push(argName);
            ThrowSysError.invalid_arg(exc, argName);
        }
        /// <summary>
        /// The HRESULT comes from CommonUtils.MapDBPropStatusToHResult applied to the status, so
        /// the exception's code depends on why the property could not be read. The TDBPropertyID
        /// overload below splits the ID and delegates here.
        /// </summary>
        public static void FailedToReadOleDbPropValue(ErrSourceID srcId, Guid propertyGuid, uint propertyId, DBPROPSTATUS propertyStatus)
        {
            OleDbException exc = new OleDbException(CommonUtils.MapDBPropStatusToHResult(propertyStatus), srcId, ErrMessageID.prop_err__cant_read_prop_value_3);
            exc.push(propertyGuid).push(propertyId).push(propertyStatus).raise();
        }
        public static void FailedToReadOleDbPropValue(ErrSourceID srcId, TDBPropertyID propertyID, DBPROPSTATUS propertyStatus)
        {
            FailedToReadOleDbPropValue(srcId, propertyID.guid, propertyID.id, propertyStatus);
        }
        public static void InterfaceMethodReturnEqualOleDbPropertyIDs(ErrSourceID srcID, string interfaceName, string methodName, TDBPropertyID propID)
        {
            OleDbException exc = new OleDbException(HResultCode.E_FAIL, srcID, ErrMessageID.prop_err__interface_method_return_equal_property_ids_4);
            exc.push(interfaceName).push(methodName).push2(propID).raise();
        }
        public static void InterfaceMethodReturnUnexpectedOleDbProperty(ErrSourceID srcID, string interfaceName, string methodName, TDBPropertyID propID)
        {
            OleDbException exc = new OleDbException(HResultCode.E_FAIL, srcID, ErrMessageID.prop_err__interface_method_return_unexpected_property_4);
            exc.push(interfaceName).push(methodName).push2(propID).raise();
        }
        public static void InterfaceMethodReturnTheNotSupportedProperty(ErrSourceID srcID, string interfaceName, string methodName, string propName, TDBPropertyID propID)
        {
            OleDbException exc = new OleDbException(HResultCode.E_FAIL, srcID, ErrMessageID.prop_err__interface_method_return_the_notsupported_property_5);
            exc.push(interfaceName).push(methodName).push(propName).push2(propID).raise();
        }
        public static void GotInitPropertyWithUnexpectedFlags(ErrSourceID srcID, string propName, TDBPropertyID propID, DBPROPFLAGS propFlags)
        {
            OleDbException exc = new OleDbException(HResultCode.E_FAIL, srcID, ErrMessageID.prop_err__got_init_property_with_unexpected_flags_4);
            exc.push(propName).push2(propID).push(propFlags).raise();
        }
        public static void GotBadStatusOfInitPropValue(ErrSourceID srcID, TDBPropertyID propID, DBPROPSTATUS propStatus)
        {
            OleDbException exc = new OleDbException(HResultCode.E_FAIL, srcID, ErrMessageID.prop_err__got_bad_status_of_init_prop_value_3);
            exc.push2(propID).push(propStatus).raise();
        }
        /// <summary>
        /// Only propInfo1's name is pushed, then both property IDs. Unlike the other property
        /// errors here, this one is a Core_ExceptionRecord raised through invalid_operation, not an
        /// OleDbException.
        /// </summary>
        public static void DuplicationOfInitPropName(ErrSourceID srcID, TDBPropertyInfo propInfo1, TDBPropertyInfo propInfo2)
        {
            Core_ExceptionRecord exc = new Core_ExceptionRecord(HResultCode.E_FAIL, srcID, ErrMessageID.prop_err__duplication_of_init_prop_name_5);
            exc.push(propInfo1.name).push2(propInfo1.id).push2(propInfo2.id);
            ThrowSysError.invalid_operation(exc);
        }
    }
}
