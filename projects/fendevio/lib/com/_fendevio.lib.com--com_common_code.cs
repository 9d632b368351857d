/*
 * Defines two internal int enums of identifiers for error reporting. com_err_src_id names the
 * component an error comes from, and com_err_msg_id names the message. Neither enum sets explicit
 * values, so each member's value is its position in the declaration.
 */
namespace fendevio.lib.com
{
    /// <summary>
    /// Values run upward from common = 0, multiple_sources = 1 and unknown_source = 2. Inserting or
    /// reordering a member shifts every later value, which matters wherever these values are stored
    /// or compared as integers.
    /// </summary>
    internal enum com_err_src_id : int
    {
        common,
        multiple_sources,
        unknown_source,

        /// <summary>
        /// t_com_error = 3, t_com_error_record = 4 and TComStructProps_Data = 5 follow directly
        /// after the three general entries, and FendevioComApiProvider is 6.
        /// </summary>
        t_com_error,
        t_com_error_record,
        TComStructProps_Data,

        FendevioComApiProvider,

        /// <summary>
        /// Prefixes such as ole_auto__ and oledb__ only group the names; the values stay plain
        /// consecutive integers. Here ole_auto__OleAutoErrorRecord_Base__ErrorStateData is 7 and
        /// the oledb__ run goes from 9 to 27.
        /// </summary>
        ole_auto__OleAutoErrorRecord_Base__ErrorStateData,
        ole_auto__OleAutoErrorRecord,

        oledb__TDBStructProps_Data,

        oledb__TDBPropertyIDSet_Buffer,
        oledb__TDBPropInfoSet_Buffer,

        oledb__TDBPropertySet_Buffer,
        oledb__TDBPropertySet_Buffer2,

        oledb__TDBBinding_Buffer2,

        oledb__TDBParamBindInfo_Buffer,
        oledb__TDBParamInfo_Buffer,

        oledb__TDBColumnInfo_Buffer,

        oledb__TDBLiteralInfo_Buffer,

        oledb__TDBSchemaSupport_Buffer,

        oledb__tagDBTIMESTAMP,
        oledb__tagDBTIME,
        oledb__tagDBTIME2,
        oledb__tagDBDATE,
        oledb__tagDBTIMESTAMPOFFSET,
        oledb__tagDBID,

        oledb__nobj__IBP_TSequentialStream_WideChar_For_TextReader,
        oledb__nobj__TSequentialStream_For_Stream,

        /// <summary>
        /// adodb__AdoDbConstructor is the last member at 28, so the enum spans 0 to 28. Appending a
        /// new member after it keeps every existing value.
        /// </summary>
        adodb__AdoDbConstructor
    }

    /// <summary>
    /// Numbering again starts at argument_is_null_2 = 0 and follows declaration order. Blank lines
    /// between members do not affect values, and the digits at the end of a name do not set its
    /// value.
    /// </summary>
    internal enum com_err_msg_id : int
    {
        argument_is_null_2,


        /// <summary>
        /// common_err__object_was_disposed__1 is 1 and
        /// common_err__object_was_disposed__cant_exec_method__2 is 2, whatever their suffixes say.
        /// </summary>
        common_err__object_was_disposed__1,
        common_err__object_was_disposed__cant_exec_method__2,


        /// <summary>
        /// The COM creation and interface messages run from cant_create_com_object_1 = 3 to
        /// query_interface_returns_null_ptr_2 = 8.
        /// </summary>
        cant_create_com_object_1,

        cant_create_com_object__got_null_ptr_2,

        overflow_in_calc_mem_size_0,

        com_code_error_1,

        cant_query_interface_1,
        query_interface_returns_null_ptr_2,

        unsupported_size_of_IntPtr_1,

        wrong_buffer_capacity_1,

        prev_call_was_finished_by_error_0,


        text_reader_works_incorrectly_2,

        stream_read_works_incorrectly_2,


        /// <summary>
        /// dll_has_been_not_loaded__2 is 14 and dll_function_has_been_not_found__3 is 15. The
        /// oledb__ buffer messages then run from 16 to 31.
        /// </summary>
        dll_has_been_not_loaded__2,
        dll_function_has_been_not_found__3,


        oledb__null_ptr_to_DBPROPINFOSET_array_1,

        oledb__null_ptr_in_DBPROPINFOSET_data_2,

        oledb__null_ptr_to_DBPROPSET_array_1,

        oledb__null_ptr_in_DBPROPSET_data_2,


        oledb__pib__null_ptr_to_param_buffer_1,

        oledb__pib__number_of_params_is_too_large_1,


        oledb__cib__null_ptr_to_column_buffer_1,

        oledb__cib__number_of_columns_is_too_large_1,

        oledb__cib__failed_to_unpack_column_info_1,


        oledb__dbliteral_info_buf__null_ptr_to_literal_buffer_1,

        oledb__dbliteral_info_buf__number_of_literals_is_too_large_1,

        oledb__dbliteral_info_buf__failed_to_unpack_literal_info_1,


        oledb__dbschema_support_buf__null_ptr_to_ids_1,
        oledb__dbschema_support_buf__null_ptr_to_restriction_support_1,

        oledb__dbschema_support_buf__number_of_schemas_is_too_large_1,

        oledb__dbschema_support_buf__failed_to_unpack_1,


        /// <summary>
        /// The date and time conversion messages take 32 through 49, and
        /// oledb__dbid__unpack_error__unexpected_eKind__1 takes 50.
        /// </summary>
        oledb__cant_cvt_ts_to_sys_datetime__bad_date_part__5,

        oledb__cant_cvt_ts_to_sys_datetime__bad_time_part__6,


        oledb__cant_cvt_sys_datetime_to_ts__bad_date_part__5,

        oledb__cant_cvt_sys_datetime_to_ts__bad_time_part__6,


        oledb__cant_cvt_dbtime_to_sys_time__5,


        oledb__cant_cvt_sys_timespan_to_dbtime__non_zero_days_count__4,

        oledb__cant_cvt_sys_time_to_dbtime__5,


        oledb__cant_cvt_dbtime2_to_sys_time__6,


        oledb__cant_cvt_sys_timespan_to_dbtime2__non_zero_days_count__5,

        oledb__cant_cvt_sys_time_to_dbtime2__6,


        oledb__cant_cvt_dbdate_to_sys_date__5,

        oledb__cant_cvt_sys_date_to_dbdate__5,


        oledb__cant_cvt_tso_to_sys_datetimeoffset__bad_date_part__4,

        oledb__cant_cvt_tso_to_sys_datetimeoffset__bad_time_part__5,

        oledb__cant_cvt_tso_to_sys_datetimeoffset__bad_timezone_part__3,

        oledb__cant_cvt_sys_datetimeoffset_to_tso__bad_date_part__4,

        oledb__cant_cvt_sys_datetimeoffset_to_tso__bad_time_part__4,

        oledb__cant_cvt_sys_datetimeoffset_to_tso__bad_timezone__1,


        oledb__dbid__unpack_error__unexpected_eKind__1,


        /// <summary>
        /// The adodb__ messages take 51 through 55.
        /// </summary>
        adodb__arg_err__incorrect_adodb_cn_obj_1,


        adodb__failed_to_obtain_the_oledb_data_source_from_session_0,

        adodb__failed_to_obtain_the_oledb_data_source_from_session__got_null_ptr_0,


        adodb__cnstr_err__failed_to_attach_adodb_cn_to_oledb_session_0,

        adodb__cnstr_err__failed_to_get_oledb_session_from_adodb_cn_0,


        /// <summary>
        /// bug_check__generic__4 is 56, and the enum ends at
        /// bug_check__deserialization__null_obj_ptr_2 = 58. New messages added after it leave
        /// existing values unchanged.
        /// </summary>
        bug_check__generic__4,

        bug_check__deserialization__wrong_state_2,

        bug_check__deserialization__null_obj_ptr_2
    }
}
