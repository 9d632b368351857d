/*
 * Kinds of file transfer: disk, FTP variants, SFTP, SMTP or custom.
 */
using galvotor.Library.ConfigItems;

namespace galvotor.Plugins.Base.FileTransfer.Configuration
{
    public enum FileTransferTypeEnum
    {
        Disk,
        Ftp,
        Sftp,
        Ftps,
        Smtp,
        Custom
    }
}
