namespace fendevio.lib.win32
{
////////////////////////////////////////////////////////////////////////////////
/// Win32 error codes (winerror.h) named in this library.
public enum SystemErrorCode : uint
{
    ERROR_SUCCESS = 0,
    ERROR_FILE_NOT_FOUND = 2,
    ERROR_ACCESS_DENIED = 5,
    ERROR_INVALID_HANDLE = 6,
    ERROR_NOT_ENOUGH_MEMORY = 8,
    ERROR_OUTOFMEMORY = 14,
    ERROR_INVALID_PARAMETER = 87,
    ERROR_MOD_NOT_FOUND = 126,
    ERROR_PROC_NOT_FOUND = 127,
    ERROR_BAD_EXE_FORMAT = 193
} // enum SystemErrorCode
////////////////////////////////////////////////////////////////////////////////
/// Sources of the errors of this namespace.
internal enum win32_err_src_id : int
{
    common,
    multiple_sources,
    unknown_source,

    t_win32_error,

    MemoryUtils,
    DynamicLibraryHandle
} // enum win32_err_src_id
////////////////////////////////////////////////////////////////////////////////
/// Messages of this namespace; the trailing number is the count of arguments.
internal enum win32_err_msg_id : int
{
    win32_code_error_1,

    argument_is_null_2,
    argument_is_empty_2,

    cant_get_process_heap_handle_0,
    cant_alloc_memory_block_1,
    cant_free_memory_block_0,

    dll_has_been_not_loaded__1,
    dll_function_has_been_not_found__2
} // enum win32_err_msg_id
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.win32
