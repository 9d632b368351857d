/*
 * Settings naming the file transfer action to use.
 */
namespace galvotor.Plugins.Base.FileTransfer.Interfaces
{
    public interface IFileTransferSettings
    {
        IFileTransferAction FileTransferAction { get; }
    }
}
