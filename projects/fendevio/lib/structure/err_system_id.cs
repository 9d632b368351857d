namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Values returned by IErrorRecord.GetSystemID: the error system a record belongs to.
public static class err_system_id
{
    public const string err_system_id__com = "COM";
    public const string err_system_id__win32 = "WIN32";
    public const string err_system_id__structure = "STRUCTURE";
} // class err_system_id
////////////////////////////////////////////////////////////////////////////////
/// Values returned by IErrorRecord.GetSubSystemID.
public static class err_subsystem_id
{
    public const string err_subsystem_id__unk = "UNK";
} // class err_subsystem_id
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
