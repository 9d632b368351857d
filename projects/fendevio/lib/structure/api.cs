using System;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////////////
internal enum ste_err_msg_id
{
// COMMON
    unsupported_size_of_type_2 = 0
    , argument_is_null_2
    , arithmetic_overflow_3
    , bug_check__deserialization__wrong_state_2
    , cant_convert_signed_to_unsigned_type_3
    , cant_convert_to_3
    , common_err__failed_to_round_number_0    
    , dim_it__wrong_dim_index_3
    , dim_it__cant_get_point__invalid_state_1
    , str_ver__bad_format_1

    , parameter_list__bad_format_1
    , parameter_list__bad_format__empty_quoted_name_1
    , parameter_list__bad_format__empty_name_1
    , parameter_list__bad_format__bad_quoted_str_1
    , parameter_list__parameter_already_defined_1
    , parameter_list__empty_parameter_name_0


    , command_line_parser__incorrect_arg_name_1
    , command_line_parser__mult_reg_arg_1
    , command_line_parser__cmd_line_contains_arg_with_bad_name_0
    , command_line_parser__cmd_line_contains_arg_with_empty_name_0
    , command_line_parser__incorrect_format_of_quoted_value_1
    , command_line_parser__argument_not_found_1

    , str_formatter__param_value_not_defined_1   
    , str_formatter__bad_format_str_1
    , str_formatter__unknown_parameter_name_1
    , str_formatter__unknown_parameter_number_1

    , decimal_utils__failed_to_transform_mpnum10_to_decimal_0
    , mpnum10__exceed_limit_to_elements_0    

    , common_err__code_1
} // enumx ste_err_msg_id
////////////////////////////////////////////////////////////////////////////////////////
internal enum ste_err_src_id
{
// WRE COMMON
    common = 0
    , multiple_sources
    , unknown_source

    , IntPtrUtils__data
    , IntPtrUtils
    , UIntPtrUtils__data
    , UIntPtrUtils

    , ParameterList

// WRE
    , t_structure_error
    , t_structure_error_record

// BCL
    , t_argument_exception
    , t_argument_null_exception
    , t_argument_out_of_range_exception
    , t_invalid_operation_exception
    , t_object_disposed_exception
    , t_overflow_exception
    , t_serialization_exception
    , t_out_of_memory_exception
    , t_not_supported_exception
    , t_invalid_cast_exception
    , t_not_implemented_exception
    , t_format_exception

    , ToUnsigned
    , DimensionIterator
    , Version
	, CommandLineParser
	, StringFormatter
    , DecimalUtils
    , MpNum10RW
    , DoubleUtils
} // enumx ste_err_src_id
////////////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
