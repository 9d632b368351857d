/*
 * Picks the transfer action that matches the runtime type of the settings and runs it over the
 * exported files in the given directory. Disk, Azure blob, SMTP, SFTP and FTP settings are checked
 * in that order, and the first match wins. Settings of any other type, or null, make Transfer
 * return without doing anything. Every action receives the same list of action data by reference.
 */
using System;
using System.Collections.Generic;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using System.IO;

using ActionData = galvotor.OffSite.Objects.ActionData;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.Common.Profile.Interfaces;
using ProfileObjectTypes = galvotor.Common.Profile.ProfileObjectTypes;

namespace galvotor.Plugins.Base.FileTransfer
{
    public class ExportTextFilesTransfer
    {
        private System.IO.DirectoryInfo _directory;
        private List<IActionDataHolder<ActionData.BaseClasses.ActionDataFileClass>> _actionDatas;

        private IFileTransferSettings _settings;


        public ExportTextFilesTransfer(DirectoryInfo directory, List<IActionDataHolder<ActionData.BaseClasses.ActionDataFileClass>> actionDatas, IFileTransferSettings settings)
        {
            this._directory = directory;
            this._actionDatas = actionDatas;
            this._settings = settings;
        }

        /// <summary>
        /// A List of the concrete holder type cannot be passed where a List of the interface is
        /// expected, because List&lt;T&gt; is not covariant, so the items are copied into a new
        /// list; a null list becomes an empty one and no files are sent.
        /// </summary>
        public ExportTextFilesTransfer(DirectoryInfo directory, List<ActionDataHolder<ActionData.BaseClasses.ActionDataFileClass>> actionDatas, IFileTransferSettings settings)
        {
            var list = new List<IActionDataHolder<ActionData.BaseClasses.ActionDataFileClass>>();
            if (actionDatas != null)
            {
                foreach (var a in actionDatas)
                    list.Add(a);
            }
            this._directory = directory;
            this._actionDatas = list;
            this._settings = settings;
        }
        

        public void Transfer()
        {
            try
            {
                #region Disk Transfer
                if (this._settings is ProfileObjectTypes.DiskTransferSettings)
                {
                    // Each disposable action lives only for its one Transfer call.
                    using (var diskTransfer = new Actions.DiskTransferAction(this._directory, ref this._actionDatas, (ProfileObjectTypes.DiskTransferSettings)(this._settings)))
                        diskTransfer.Transfer();
                }
                #endregion Disk Transfer

                #region Azure Blob Transfer
                else if (this._settings is ProfileObjectTypes.AzureBlobTransferSettings)
                {
                    using (var azureBlobTransfer = new Actions.AzureBlobTransferAction(this._directory, ref this._actionDatas, (ProfileObjectTypes.AzureBlobTransferSettings)(this._settings)))
                        azureBlobTransfer.Transfer();
                }
                #endregion Azure Blob Transfer

                #region SMTP Transfer
                else if (this._settings is ProfileObjectTypes.SMTPTransferSettings)
                {
                    // No using here, because SMTPTransferAction does not implement IDisposable.
                    var smtpTransfer = new Actions.SMTPTransferAction(this._directory, ref this._actionDatas, (ProfileObjectTypes.SMTPTransferSettings)(this._settings));
                    smtpTransfer.Transfer();
                }
                #endregion SMTP Transfer

                #region SFTP Transfer
                else if (this._settings is ProfileObjectTypes.SFTPTransferSettings)
                {
                    using (var sftpTransfer = new Actions.SFTPTransferAction(this._directory, ref this._actionDatas, (ProfileObjectTypes.SFTPTransferSettings)(this._settings)))
                        sftpTransfer.Transfer();
                }
                #endregion SFTP Transfer

                #region FTP Transfer
                else if (this._settings is ProfileObjectTypes.FTPTransferSettings)
                {
                    using (var ftpTransfer = new Actions.FTPTransferAction(this._directory, ref this._actionDatas, (ProfileObjectTypes.FTPTransferSettings)(this._settings)))
                        ftpTransfer.Transfer();
                }
                #endregion FTP Transfer
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message,
                // so callers see neither the original exception type nor its stack trace.
                throw new Exception(ex.Message);
            }
        }
    }
}
