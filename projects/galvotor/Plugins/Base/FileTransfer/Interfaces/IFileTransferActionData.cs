/*
 * Exposes the action data file a file transfer works on.
 */
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.Plugins.Base.FileTransfer.Interfaces
{
    public interface IFileTransferActionData
    {
        IActionDataFile actionData { get; }
    }
}
