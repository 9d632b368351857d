/*
 * Lists every command kind; XmlSerializer stores these by member name, so renaming breaks saved
 * lists.
 */
namespace galvotor.CommandRelayer.Objects
{
    public enum CommandTypesEnum
    {
        Literal,
        WaitForProcessEndById,
        WaitTime,
        ExtractZipFileToDirectory,
        RemoveDirectory,
        DeleteFile,
        CopyDirectory
    }
}
