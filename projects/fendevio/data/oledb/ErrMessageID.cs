/*
 * Declares the internal identifiers for this OLE DB layer's messages, one member for each error,
 * warning or text message. No member has an explicit value, so the compiler numbers them from zero
 * in declaration order. Blank lines split them into groups that share a name prefix. Most names
 * end in a number. Where an inline comment lists a member's parameters, that number equals their
 * count.
 */
namespace fendevio.data.oledb
{
/// <summary>
/// Every value is implicit, so inserting a member anywhere but after the last one shifts each later
/// value up by one. Any code that keeps or compares the numbers instead of the names would then see
/// different members.
/// </summary>
internal enum ErrMessageID
	{
	/// <summary>
	/// The four text__ members have no trailing number and take values 0 to 3. So text__with_errors
	/// is the zero value, the same value default(ErrMessageID) yields.
	/// </summary>
	text__with_errors,
	text__with_warnings,
	text__with_notifications,

	text__not_avail__tag_style,

	/// <summary>
	/// common_err__argument_is_null__2 has value 4 because the four text__ members come first. In
	/// this group the trailing numbers run from 0 up to 5.
	/// </summary>
	common_err__argument_is_null__2,
	common_err__argument_out_of_range__5,
	common_err__argument_has_negative_value__3,
	/// <summary>
	/// The plain disposed member and its __cant_exec_method__ variant differ in wording and in
	/// trailing number, so one cannot silently stand in for the other.
	/// </summary>
	common_err__object_was_disposed__1,
	common_err__object_was_disposed__cant_exec_method__2,
	common_err__for_exec_this_method_req_open_connection__1,
	common_err__for_exec_this_method_req_connection__1,
	common_err__for_exec_this_method_req_alive_connection__1,
	common_err__for_exec_this_method_req_alive_obj__2,
	common_err__cant_exec_method__trans_was_disposed__1,
	common_err__cant_exec_method__trans_was_completed__1,
	common_err__cant_exec_method__trans_from_other_cn__1,
	common_err__wrong_cmd_parameter_obj_type__2,
	common_err__null_ptr_in_param_array__1,
	common_err__cmd_param_array_has_element_with_wrong_obj_type__3,
	common_err__overflow_in_calc_mem_size__0,
	common_err__failed_to_process_array_element__1,
	common_err__method_not_impl__1,
	common_err__method_not_supported__2,
	/// <summary>
	/// This is the only common_err__ member in the first block ending in 0.
	/// </summary>
	common_err__prev_call_of_obj_was_failed_by_error__0,

	common_err__set_command_with_wrong_obj_type__2,
	common_err__set_data_adapter_with_wrong_obj_type__2,

	common_err__quoted_identifier_has_bad_format__0,
	/// <summary>
	/// This name puts a single underscore before its number while its neighbour uses two, so a
	/// search for "__2" alone will miss it.
	/// </summary>
	common_err__cant_convert_value_with_type_to_req_type_2,

	common_err__unk_column_native_oledb_datatype_2,
	common_err__unk_param_native_oledb_datatype_2,
	common_err__unk_provider_data_type_id_1,
	common_err__incorrect_dbprop_value_3,

	common_err__arg_err__null_ptr_to_COM_object_2,

	common_err__provider_does_not_support_cmds_0,
	common_err__failed_to_get_provider_classid_0,


	/// <summary>
	/// cnsb_err__unknown_init_property_1 has value 35, because the 31 common_err__ members above
	/// take values 4 to 34.
	/// </summary>
	cnsb_err__unknown_init_property_1,
	/// <summary>
	/// This __prov_not_defined__ variant is a separate member with its own value and is not an
	/// alias of the one above.
	/// </summary>
	cnsb_err__unknown_init_property__prov_not_defined__1,
	cnsb_err__init_prop_not_support_by_prov__2,
	cnsb_err__failed_to_set_new_prop_value_1,
	cnsb_err__prop_value_not_def_1,
	cnsb_err__failed_to_convert_prop_value_between_types_3,


	/// <summary>
	/// Two of the three oledb_svc_err__ members share the cant_create_sys_oledb_initializer stem,
	/// and the second adds got_null_ptr. That lets a null result and a failed call be reported as
	/// different values.
	/// </summary>
	oledb_svc_err__cant_create_sys_oledb_initializer__1,
	oledb_svc_err__cant_create_sys_oledb_initializer__got_null_ptr__1,
	oledb_svc_err__oledb_services_object_uses_another_com_api_provider__0,


	/// <summary>
	/// These first cn_err__ members name disposed services yet sit under the cn_err__ prefix, so a
	/// search by the oledb_svc_err__ prefix will not find them.
	/// </summary>
	cn_err__cant_detect_com_api_provider__attached_services_was_disposed_0,
	cn_err__cant_create_oledb_provider__services_was_disposed_0,
	cn_err__cant_get_ds_init_props__services_was_disposed_0,
	cn_err__failed_to_data_source_initialize__by_reason_1,
	cn_err__failed_to_create_data_source__by_reason_1,
	cn_err__cant_use_file_name_in_cn_str_for_db_creation_0,
	cn_err__failed_to_drop_database__by_reason_1,
	cn_err__cant_drop_database__cn_has_active_resources_1,
	cn_err__problem_with_install_init_prop_values_0,
	/// <summary>
	/// This repeats the stem of the member above with 4 in place of 0. The trailing number is the
	/// only difference between the two names, so both must stay distinct.
	/// </summary>
	cn_err__problem_with_install_init_prop_values_4,
	cn_err__provider_not_defined_0,
	cn_err__cant_detect_provider_id_from_file_name_1,
	cn_err__not_support_init_from_file_1,
	cn_err__failed_to_load_file_with_init_params_2,
	cn_err__cn_already_initialized_0,
	cn_err__cn_str_not_defined_0,
	/// <summary>
	/// The three cant_change_..._of_active_cn members all end in 0 and differ only in what they say
	/// cannot be changed.
	/// </summary>
	cn_err__cant_change_com_api_provider_of_active_cn_0,
	cn_err__cant_change_services_of_active_cn_0,
	cn_err__cant_change_cn_str_of_active_cn_0,
	cn_err__failed_to_read_prop_value_2,
	cn_err__failed_to_set_prop_value_2,
	cn_err__cant_detect_cn_status_0,
	cn_err__failed_to_read_prop_from_data_source_1,
	cn_err__failed_to_read_data_source_init_prop_infos__by_reason_1,
	cn_err__failed_to_read_data_source_init_prop_values__by_reason_1,
	cn_err__failed_to_read_data_source_information_props__by_reason_1,
	cn_err__reading_data_source_init_prop_infos_finished_with_no_ok_result_code_1,
	cn_err__reading_data_source_init_prop_values_finished_with_no_ok_result_code_1,
	cn_err__cant_read_prop_from_closed_connection_1,
	cn_err__cant_set_empty_database_name_0,
	cn_err__failed_to_change_current_database_1,
	cn_err__failed_to_create_session_object_0,
	cn_err__failed_to_create_session_object__got_null_ptr_1,
	cn_err__local_trans_not_supported_0,
	/// <summary>
	/// This member and tr_err__parallel_trans_not_supported_0 are separate values with the same
	/// stem, and the prefix decides which one is raised.
	/// </summary>
	cn_err__parallel_trans_not_supported_0,
	/// <summary>
	/// The five cant_enlist_trans members list separate cases, each with its own value.
	/// </summary>
	cn_err__cant_enlist_trans__provider_not_support_dtc_0,
	cn_err__cant_enlist_trans__by_reason_1,
	cn_err__cant_enlist_trans__cn_already_enlisted_0,
	cn_err__cant_enlist_trans__cn_has_local_tr_0,
	cn_err__cant_enlist_trans__bug_check__got_null_ptr_to_dtc_0,


	cn_err__cant_get_keyword_list__by_reason_1,
	cn_err__cant_get_dbliteral_list__by_reason_1,
	cn_err__cant_get_schema_list__by_reason_1,
	/// <summary>
	/// The restriction messages exist in pairs, one ending in oledb_schema and one in
	/// metadata_collection. Their counts can differ: the value-type pair ends in 4 and 3.
	/// </summary>
	cn_err__invalid_restrictions_for_oledb_schema_1,
	cn_err__cant_get_schema_rowset__by_reason_2,
	cn_err__not_supported_oledb_schema_1,
	cn_err__unknown_metadata_collection_1,
	cn_err__too_big_number_of_restriction_values_for_oledb_schema_3,
	cn_err__too_big_number_of_restriction_values_for_metadata_collection_3,
	cn_err__invalid_restr_value_type_for_oledb_schema_4,
	cn_err__invalid_restr_value_for_metadata_collection_3,
	cn_err__invalid_restr_value_type_for_metadata_collection_3,
	cn_err__cant_build_oledb_schema_1,
	cn_err__cant_build_metadata_collection_1,

	cn_err__oledb_provider_version_not_avail_1,
	cn_err__oledb_provider_version_is_old_3,

	cn_err__unexpected_cn_state__cn_will_be_closed_0,
	/// <summary>
	/// This is paired with the _0 member above, and again only the trailing number separates them.
	/// </summary>
	cn_err__unexpected_cn_state__cn_will_be_closed_1,
	cn_err__failed_to_read_cn_state__cn_will_be_closed_0,

	cn_err__unk_data_source_param_1,
	cn_err__failed_to_modify_data_source__by_reason_1,
	cn_err__problem_with_install_database_param_values_4,
	cn_err__failed_to_get_data_source_of_session_object__by_reason_1,
	cn_err__failed_to_get_oledb_datasource_from_session__got_null_ptr_0,

	cn_err__failed_to_rebuild_connection_string_0,

	/// <summary>
	/// These cn_err__bug_check__ members stay inside the cn_err__ group rather than with the
	/// bug_check__ members at the end of the enum.
	/// </summary>
	cn_err__bug_check__get_unsupported_dbliteral_1,
	cn_err__bug_check__multiple_def_of_dbliteral_1,
	cn_err__bug_check__multiple_def_of_schema_1,
	cn_err__bug_check__provider_return_null_ptr_to_schema_rowset_1,
	cn_err__bug_check__unexpected_number_of_supported_restrictions_of_oledb_schema_4,


	tr_err__failed_to_start_tr_1,
	tr_err__failed_to_get_tr_object_1,
	tr_err__failed_to_get_tr_object__got_null_ptr_2,
	tr_err__trans_is_zombie_0,
	tr_err__rollback__by_reason_3,
	tr_err__commit__by_reason_3,
	tr_err__parallel_trans_not_supported_0,
	tr_err__tr_level_num_is_too_large_1,
	/// <summary>
	/// This is the only tr_err__ member that names a nested transaction, and its name says the
	/// transaction was aborted.
	/// </summary>
	tr_err__cant_commit_tr_with_active_nested_tr__tr_was_aborted_0,


	cmd_err__cant_create_oledb_command_object_0,
	/// <summary>
	/// This follows a pattern used throughout: a plain member and a got_null_ptr variant whose
	/// trailing number is one higher, here 0 and 1.
	/// </summary>
	cmd_err__cant_create_oledb_command_object__got_null_ptr_1,

	cmd_err__set_command_text__by_reason_2,

	cmd_err__provider_not_support_cmd_prepare_0,
	cmd_err__provider_not_support_cmd_accessors_0,
	
	cmd_err__command_prepare__by_reason_1,
	
	/// <summary>
	/// These two setter members end in "_2" with one underscore, unlike
	/// common_err__set_command_with_wrong_obj_type__2.
	/// </summary>
	cmd_err__set_connection_with_wrong_obj_type_2,
	cmd_err__set_transaction_with_wrong_obj_type_2,

	cmd_err__set_wrong_command_timeout_1,
	cmd_err__set_wrong_command_type_1,
	cmd_err__set_command_props__by_reason_1,
	cmd_err__get_command_props__by_reason_1,
	cmd_err__command_cancel__by_reason_1,
	cmd_err__command_execute__by_reason_1,
	cmd_err__get_null_ptr_to_multiple_results_object_1,
	/// <summary>
	/// cmd_err__stmt_exec__by_reason_2 ends in 2, one more than the other cmd_err__ by_reason
	/// members, which end in 1.
	/// </summary>
	cmd_err__stmt_exec__by_reason_2,
	cmd_err__exec_without_results_0,
	cmd_err__cant_convert_row_affected_number_to_int_1,
	
	cmd_err__provider_not_support_cmd_with_params_0,
	cmd_err__clear_params_in_oledb_cmd__by_reason_1,
	cmd_err__set_param_info_to_oledb_cmd__by_reason_1,
	cmd_err__create_params_accessor__by_reason_1,
	cmd_err__provider_return_null_param_accessor_handle_0,
	cmd_err__cant_build_bind_to_param_6,
	cmd_err__get_cmd_parameter_info__by_reason_1,
	cmd_err__unk_cmd_behavior_flags_1,
	/// <summary>
	/// Method and property names such as ExecuteReader and UpdatedRowSource keep their mixed case
	/// inside member names, so searches must match that case.
	/// </summary>
	cmd_err__cant_run_ExecuteReader__cmd_not_connected_to_local_tr_0,
	cmd_err__failed_to_create_param_in_bind_2,
	cmd_err__failed_to_create_param_out_bind_2,

	cmd_err__set_bad_UpdatedRowSource_1,


	/// <summary>
	/// The four param_err__set_wrong_ members end in 2, 3, 2 and 2.
	/// </summary>
	param_err__set_wrong_direction_2,
	param_err__set_wrong_datatype_id_3,
	param_err__set_wrong_src_version_2,
	param_err__set_wrong_size_2,


	param_err__wrong_len_of_output_data_5,
	param_err__wrong_len_of_output_wstr_data_3,
	param_err__wrong_status_of_output_data_5,

	param_err__result_wstr_is_too_long_3,
	param_err__result_bytes_is_too_long_3,
	param_err__got_null_ptr_to_not_empty_ref_out_data_2,

	param_err__cant_build_param_bind_info_2,

	/// <summary>
	/// param_err__native_info__ has five members. column_err__native_info__ repeats four of them
	/// with the same trailing numbers, leaving out unk_direction.
	/// </summary>
	param_err__native_info__wrong_ordinal_4,
	param_err__native_info__failed_to_process_2,
	param_err__native_info__unk_direction_3,
	param_err__native_info__unk_data_type_id_4,
	param_err__native_info__cant_process_size_5,

	/// <summary>
	/// These seven param_err__array__ members are mirrored by column_vread_err__array__, with the
	/// same stems and trailing numbers: 3, 4, 5, 5, 3, 4, 5.
	/// </summary>
	param_err__array__cant_get_element_var_type_3,
	param_err__array__get_typed_safearray_4,
	param_err__array__unexpected_element_var_type_5,
	param_err__array__wrong_element_size_5,
	param_err__array__get_null_ptr_to_safearray_3,
	param_err__array__get_safearray_with_wrong_dim_count_4,
	param_err__array__safearray_dim_size_is_too_large_5,

	param_err__failed_to_process_param_out_value_3,
	param_err__unk_type_for_out_object_1,
	param_err__unk_type_for_out_array_element_1,
	/// <summary>
	/// These five members match the column_err__ block below, with the same stems and counts (4, 4,
	/// 6, 7, 7). data_reader__ has its own reading members for these streams, and those end in 6.
	/// </summary>
	param_err__failed_to_read_bytes_from_ss__by_reason_4,
	param_err__failed_to_read_chars_from_ss_wc__by_reason_4,
	param_err__invalid_dest_buffer_offset_6,
	param_err__invalid_requested_data_block_length_7,
	param_err__bug_check__incorrect_work_of_storage_object_7,   // parameters: storage_type, storage_state,  offset, length,  offset_to_unused_data, count_of_unused_data, count_of_current_data

	param_out_bind_err__set_wrong_datatype_id_3,
	param_out_bind_err__set_unk_object_type_2,
	param_out_bind_err__set_wrong_object_flags_2,


	/// <summary>
	/// remove_at__bad_index, insert__bad_index and bad_index each exist twice, ending in 1 and 2.
	/// </summary>
	params_err__param_already_contains_in_current_collection_1,
	params_err__param_already_contains_in_other_collection_1,
	params_err__array_has_param_already_contains_in_current_collection_2,
	params_err__array_has_param_already_contains_in_other_collection_2,
	params_err__array_has_multiple_include_of_same_param_3,
	/// <summary>
	/// This ambiguous-name member ends in 5, and columns_err__indexof__ambiguous_select_by_name_5
	/// repeats it for columns.
	/// </summary>
	params_err__indexof__ambiguous_select_by_name_5,
	params_err__remove__unk_param_1,
	params_err__remove_at__bad_index_1,
	params_err__remove_at__bad_index_2,
	params_err__insert__bad_index_1,
	params_err__insert__bad_index_2,
	params_err__remove_at__unk_param_name_1,
	params_err__bad_index_1,
	params_err__bad_index_2,
	params_err__unk_param_name_1,


	/// <summary>
	/// The closed and detached members each come as a 0 and 1 pair. The space before a comma does
	/// not affect the name.
	/// </summary>
	data_reader__object_was_closed_0 ,
	data_reader__object_was_closed_1,
	data_reader__object_was_detached_0,
	data_reader__object_was_detached_1,

	data_reader__no_result_1,
	data_reader__unsupported_com_object_with_stmt_result_1,

	data_reader__get_column_info__by_reason_1,
	data_reader__release_hrows__by_reason_1,
	data_reader__get_next_hrows__by_reason_1,

	data_reader__cant_exec_method__no_current_row_1 ,
	
	/// <summary>
	/// Each column read here uses a trio: a create_single_column_bind__by_reason_4 member, a
	/// cant_create_bind_to_column member and a got_null_haccessor member. For value the cant_create
	/// member ends in 6; for status it ends in 4.
	/// </summary>
	data_reader__create_single_column_bind_for_get_value__by_reason_4 ,
	data_reader__cant_create_bind_to_column_for_get_value_6,
	data_reader__got_null_haccessor_for_get_col_value_3 ,

	data_reader__create_single_column_bind_for_get_status__by_reason_4 ,
	data_reader__cant_create_bind_to_column_for_get_status_4,
	data_reader__got_null_haccessor_for_get_col_status_3 ,

	data_reader__read_column_data__by_reason_4 ,
	data_reader__read_column_status__by_reason_4 ,

	data_reader__create_group_col_binds__by_reason_1 ,
	data_reader__got_null_haccessor_for_group_col_binds_0 ,
	data_reader__read_columns_data__by_reason_1 ,

	/// <summary>
	/// ColumnsRowset keeps its mixed case in all the members that name it.
	/// </summary>
	data_reader__got_opt_columns_of_ColumnsRowset__by_reason_1,
	data_reader__got_ColumnsRowset__by_reason_1,
	data_reader__cant_get_ext_col_info_0,
	data_reader__cant_build_schema_table_0,
	data_reader__got_null_ptr_to_buf_with_opt_col_DBIDs_of_ColumnsRowset_1,
	data_reader__got_null_ptr_to_ColumnsRowset_object_0,
	data_reader__ColumnsRowset__bad_seq_of_column_numbers_3,
	data_reader__failed_to_load_the_col_ext_info_from_ColumnsRowset_2,
	data_reader__ColumnsRowset_contains_less_row_count_than_expected_4,
	data_reader__bind_to_ColumnsRowset_cols__ambi_dbid_3,
	data_reader__req_ColumnsRowset_col_not_found_1,


	data_reader__incorrect_use_of_SchemaOnly_reader_1,

	data_reader__invalid_source_data_offset_5,
	data_reader__too_large_data_offset_6,
	/// <summary>
	/// The length_in_bytes, ss, length_in_chars and ss_wc blocks repeat the trio from above and end
	/// in a read__by_reason_4 member. The ss and ss_wc blocks also end in a failed_to_read member
	/// ending in 6.
	/// </summary>
	data_reader__create_single_column_bind_for_get_length_in_bytes__by_reason_4 ,
	data_reader__cant_create_bind_to_column_for_get_length_in_bytes_4,
	data_reader__got_null_haccessor_for_get_col_length_in_bytes_3,
	data_reader__read_column_length_in_bytes__by_reason_4,

	data_reader__create_single_column_bind_for_get_ss__by_reason_4 ,
	data_reader__cant_create_bind_to_column_for_get_ss_4,
	data_reader__got_null_haccessor_for_get_ss_3,
	data_reader__read_column_ss__by_reason_4,
	data_reader__failed_to_read_bytes_from_ss__by_reason_6,

	data_reader__create_single_column_bind_for_get_length_in_chars__by_reason_4 ,
	data_reader__cant_create_bind_to_column_for_get_length_in_chars_4,
	data_reader__got_null_haccessor_for_get_col_length_in_chars_3,
	data_reader__read_column_length_in_chars__by_reason_4,

	data_reader__create_single_column_bind_for_get_ss_wc__by_reason_4 ,
	data_reader__cant_create_bind_to_column_for_get_ss_wc_4,
	data_reader__got_null_haccessor_for_get_ss_wc_3,
	data_reader__read_column_ss_wc__by_reason_4,
	data_reader__failed_to_read_chars_from_ss_wc__by_reason_6,

	data_reader__bug_check__provider_alloc_new_buffer_for_hrows_0,
	data_reader__bug_check__provider_return_wrong_row_count_2,


	/// <summary>
	/// text_reader__ and stream__ each have a single closed member ending in 1, unlike the
	/// data_reader__ pair.
	/// </summary>
	text_reader__object_was_closed_1,

	stream__object_was_closed_1,


	column_err__native_info__wrong_ordinal_4,
	column_err__native_info__failed_to_process_2,
	column_err__native_info__unk_data_type_id_4,
	column_err__native_info__cant_process_size_5,

	column_err__cant_bind__txt_col_is_too_long_3,

	column_err__cvt_to_req_type_not_support_4,
	column_err__cant_convert_value_4,
	column_err__cant_convert_null_value_4,

	// errors for reading values of columns:
	column_err__value_is_null_2,
	column_err__failed_to_read_bytes_from_ss__by_reason_4,
	column_err__failed_to_read_chars_from_ss_wc__by_reason_4,
	column_err__invalid_dest_buffer_offset_6,
	column_err__invalid_requested_data_block_length_7,
	column_err__bug_check__incorrect_work_of_storage_object_7,  // parameters: storage_type, storage_state,  offset, length,  offset_to_unused_data, count_of_unused_data, count_of_current_data


	// errors for methods VRead and SRead:
	column_vread_err__got_wrong_len_of_data_5,
	/// <summary>
	/// column_vread_err__ opens with wrong length and status members ending in 5, matching the
	/// counts of param_err__wrong_len_of_output_data_5 and
	/// param_err__wrong_status_of_output_data_5.
	/// </summary>
	column_vread_err__got_wrong_status_of_data_5,

	column_vread_err__got_wstr_len_greater_than_buf_size_4,
	column_vread_err__got_wstr_data_with_wrong_bin_len_3,
	column_vread_err__result_wstr_is_too_large_3,
	column_vread_err__got_null_ptr_to_not_empty_ref_data_2,

	column_vread_err__got_bytes_len_greater_than_buf_size_4,
	column_vread_err__result_bytes_is_too_large_3,

	column_vread_err__array__cant_get_element_var_type_3,
	column_vread_err__array__get_typed_safearray_4,
	column_vread_err__array__unexpected_element_var_type_5,
	column_vread_err__array__wrong_element_size_5,
	column_vread_err__array__get_null_ptr_to_safearray_3,
	column_vread_err__array__get_safearray_with_wrong_dim_count_4,
	column_vread_err__array__safearray_dim_size_is_too_large_5,


	/// <summary>
	/// column_sread_err__ has only this member.
	/// </summary>
	column_sread_err__got_wrong_status_of_data_3,

	column_read_err__length_in_bytes__wrong_status_3,
	column_read_err__length_in_chars__wrong_status_3,
	column_read_err__length_in_chars__bad_bytes_count_3,   // parameters: actual_length_bytes,  actual_text_buf_bytes,  max_text_buf_bytes



	columns_err__bad_index_2,
	columns_err__indexof__ambiguous_select_by_name_5,
	columns_err__unk_column_name_1,


	/// <summary>
	/// These four coll_err__ members cover copying into a target array: more than one dimension,
	/// lower bound, size and element type.
	/// </summary>
	coll_err__invalid_arg__cant_copy_items_to_multidim_array_3,
	coll_err__invalid_arg__wrong_lower_bound_of_target_array_3,
	coll_err__invalid_arg__cant_copy__target_array_is_small_5,
	coll_err__invalid_arg__incompatible_type_of_target_array_3,


	/// <summary>
	/// All six enum_err__ members end in 0. They pair fetch and reset for a base collection that
	/// changed or was disposed, plus bof and eof.
	/// </summary>
	enum_err__invalid_op__cant_return_current__pos_in_bof_0,
	enum_err__invalid_op__cant_return_current__pos_in_eof_0,
	enum_err__invalid_op__cant_fetch__base_coll_was_changed_0,
	enum_err__invalid_op__cant_reset__base_coll_was_changed_0,
	enum_err__invalid_op__cant_fetch__base_coll_was_disposed_0,
	enum_err__invalid_op__cant_reset__base_coll_was_disposed_0,


	/// <summary>
	/// com_err__ follows the same pattern: plain members end in 1 and their got_null_ptr or
	/// returns_null_ptr variants end in 2.
	/// </summary>
	com_err__cant_create_com_object_1,
	com_err__cant_create_com_object__got_null_ptr_2,
	com_err__com_object_not_found_1,
	com_err__cant_create_oledb_provider_1,
	com_err__cant_create_oledb_provider__got_null_ptr_2,
	com_err__oledb_provider_not_found_1,
	com_err__cant_convert_progID_to_classID_1,
	com_err__com_code_error_1,
	com_err__cant_query_interface_1,
	com_err__query_interface_returns_null_ptr_2,


	/// <summary>
	/// sql_err__ has only this member, ending in 2.
	/// </summary>
	sql_err__sql_state_and_native_dbms_error_2,


	prop_err__invalid_cn_str_prop_value_1,
	prop_err__deprecated_cn_str_property_name_2,

	prop_err__cant_convert_prop_value_to_req_type_4,

	prop_err__failed_to_load_init_prop_info_0,
	prop_err__failed_to_load_init_prop_values_0,

	prop_err__interface_method_return_the_notsupported_property_5,
	prop_err__failed_to_load_init_and_create_prop_info_0,
	prop_err__got_init_property_with_unexpected_flags_4,
	prop_err__interface_method_return_equal_property_ids_4,
	prop_err__got_bad_status_of_init_prop_value_3,
	prop_err__interface_method_return_unexpected_property_4,
	prop_err__provider_not_return_values_for_some_init_props_4,

	prop_err__cant_read_prop_value_3,
	prop_err__unexpected_prop_value_3,
	prop_err__cant_set_prop_value_3,

	/// <summary>
	/// These three prop_err__ members cover a property name that is empty, reserved or duplicated,
	/// with counts 2, 3 and 5.
	/// </summary>
	prop_err__oledb_prop_has_empty_name_2,
	prop_err__oledb_prop_has_reserved_name_3,
	prop_err__duplication_of_init_prop_name_5,

	prop_err__failed_to_convert_property_value_to_string_4,


	sa__cant_create_safearray__src_dim_is_too_large__1,
	sa__overflow_in_calc_element_number_in_src_array__0,
	sa__cant_create_safearray__src_elem_count_is_too_large__2,
	/// <summary>
	/// cant_alloc_safe_array_descr exists with trailing numbers 1 and 2.
	/// </summary>
	sa__cant_alloc_safe_array_descr__1,
	sa__cant_alloc_safe_array_descr__2,
	sa__cant_alloc_safe_array_data__0,
	sa__cant_access_data__0,

	/// <summary>
	/// The sa__bug_check__ members name the routines AllocDescr, AllocDescrEx, AllocData and
	/// AccessData exactly as written.
	/// </summary>
	sa__bug_check__unexpected_result_code_from_AllocDescr__2,
	sa__bug_check__unexpected_result_code_from_AllocDescrEx__3,
	sa__bug_check__unexpected_result_code_from_AllocData__1,
	sa__bug_check__unexpected_result_code_from_AccessData__1,
	sa__bug_check__AllocDescr_return_null_ptr__1,
	sa__bug_check__AllocDescrEx_return_null_ptr__2,
	sa__bug_check__AccessData_return_null_ptr__0,


	value_svc__wrong_binary_length_of_unicode_string_1,


	schema_err__provider_types__cant_process_size_3,
	schema_err__provider_types__failed_to_process_type_information_1,
	schema_err__provider_types__unk_native_type_4,


	/// <summary>
	/// QuotePrefix and QuoteSuffix each have a __1 and a __2 member.
	/// </summary>
	cmd_builder_err__set_bad_QuotePrefix__1,
	cmd_builder_err__set_bad_QuotePrefix__2,
	cmd_builder_err__set_bad_QuoteSuffix__1,
	cmd_builder_err__set_bad_QuoteSuffix__2,
	cmd_builder_err__bad_param_name_format__1,


	oledb_src_enum__cant_get_rowset__by_reason__1,
	oledb_src_enum__bug_check__GetSourcesRowset_returns_the_null_ptr__0,


	/// <summary>
	/// The bug_check__ group closes the enum, and its trailing numbers reach 7.
	/// </summary>
	bug_check__deserialization__wrong_state_2,
	bug_check__deserialization__null_obj_ptr_2,
	bug_check__deserialization__null_item_ptr_3,
	bug_check__common_object_was_disposed_4,
	bug_check__own_parameter_not_found_4,
	bug_check__unk_parameter_direction_5,
	bug_check__unk_parameter_bind_direction_6,
	bug_check__different_size_of_actual_and_reserved_space_for_param_input_data_7,

	bug_check__unexpected_call__method_not_implemented_2,
	bug_check__unexpected_mt_issue_3,

	bug_check__unexpected_type_of_providerProgID_1,

	bug_check__engine_svc_not_supported_1,
	bug_check__engine_svc_not_supported_req_interface_2,

	bug_check__null_ptr_to_object_4,
	bug_check__bad_object_type_6,

	bug_check__column_value_not_defined__4,
	bug_check__cant_convert_column_value__6,
	bug_check__wrong_column_value__5,

	bug_check__wrong_column_type__6,
	bug_check__wrong_column_value_type__6,

	/// <summary>
	/// Here an underscore stands where the dot would be in Activator.CreateInstance.
	/// </summary>
	bug_check__Activator_CreateInstance_return_null_ptr_4,

	bug_check__com_interface_method_return_unexpected_result_code_6,

	bug_check__read_prop_values__get_wrong_count_2,
	bug_check__read_prop_value__get_wrong_count_3,
	/// <summary>
	/// C# allows the trailing comma on this last member. Appending new members after it is the only
	/// edit that leaves every existing value unchanged.
	/// </summary>
	bug_check__read_prop_value__get_value_with_wrong_id_4,

		
	} // ErrMessageID
} // fendevio.data.oledb
