/*
 * Sends all exported files of the action data list as attachments of a single mail through
 * SmtpMailer.Send. Unlike the other transfer actions it does not implement IDisposable, so callers
 * use it without a using block.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.Tools;

namespace galvotor.Plugins.Base.FileTransfer.Actions
{
    public class SMTPTransferAction
    {
        private SMTPTransferSettings _settings;
        private DirectoryInfo _directory;
        private List<IActionDataHolder<ActionDataFileClass>> _actionDatas;

        public SMTPTransferAction(DirectoryInfo directory, ref List<IActionDataHolder<ActionDataFileClass>> actionDatas, SMTPTransferSettings settings)
        {
            this._settings = settings;
            this._directory = directory;
            this._actionDatas = actionDatas;
        }

        public void Transfer()
        {
            // Attachments and readers are collected first because each attachment reads from its
            // reader's stream, so every stream has to stay open until Send has returned.
            var attachments = new List<Attachment>();
            var fileStreamReaders = new List<ExportedFileStreamReader>();

            try
            {
                foreach (var source in this._actionDatas)
                {
                    var reader = new ExportedFileStreamReader(_directory, source);
                    fileStreamReaders.Add(reader);
                    // Each attachment is named after the source FileName and labelled with the
                    // content type application/eo.
                    attachments.Add(new Attachment(reader.FileStream, source.Data.FileName, "application/eo"));
                }
                
                SmtpMailer.Send(this._settings, attachments);
            }
            finally
            {
                // Also runs when opening a later file or sending fails, so every reader opened so
                // far is disposed; the attachments go first, then the readers behind them.
                foreach (var attachment in attachments)
                {
                    attachment.Dispose();
                }

                foreach (var reader in fileStreamReaders)
                {
                    reader.Dispose();
                }
            }
        }
    }
}
