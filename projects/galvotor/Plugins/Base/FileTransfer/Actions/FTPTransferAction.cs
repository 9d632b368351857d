/*
 * Uploads each exported file of the action data list to an FTP server, opening one FtpConnection
 * per file. The request is set up as an upload of the file's exact length, and the file is copied
 * into the request stream in fixed-size chunks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.Common.Profile.Helpers;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.Tools;

namespace galvotor.Plugins.Base.FileTransfer.Actions
{
    public class FTPTransferAction : IDisposable
    {
        private FTPTransferSettings _settings;
        private DirectoryInfo _directory;
        private List<IActionDataHolder<ActionDataFileClass>> _actionDatas;

        public FTPTransferAction(DirectoryInfo directory, ref List<IActionDataHolder<ActionDataFileClass>> actionDatas, FTPTransferSettings settings)
        {
            this._settings = settings;
            this._directory = directory;
            this._actionDatas = actionDatas;
        }

        public void Transfer()
        {
            foreach (var source in this._actionDatas)
                using (var fileStream = new ExportedFileStreamReader(_directory, source))
                {

                    using (var ftpConnection = new FtpConnection(_settings))
                    {
                        try
                        {
                            // The matching Enable call sits in the finally block, so whatever this
                            // changes is restored even when the request or the copy throws.
                            ServicePointManagerHelper.DisableCertificateCheckIfNecessary(ftpConnection);

                            var request = ftpConnection.GetFTPWebRequest(source.Data.FileName);
                            request.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
                            // ContentLength is taken from the stream's full length, so the loop
                            // below is expected to write exactly that many bytes.
                            request.ContentLength = fileStream.FileStream.Length;

                            var buffer_size = 2048;
                            var buffer = new byte[buffer_size];

                            var requestStream = request.GetRequestStream();
                            // Read returns 0 only at end of stream; e.g. a 5000-byte file is sent
                            // as 2048, 2048 and 904 bytes, and the loop then stops.
                            var bytesRead = fileStream.FileStream.Read(buffer, 0, buffer_size);
                            while (bytesRead != 0)
                            {
                                requestStream.Write(buffer, 0, bytesRead);
                                bytesRead = fileStream.FileStream.Read(buffer, 0, buffer_size);
                            }

                            // Closing the request stream completes the upload body.
                            requestStream.Close();
                        }
                        finally
                        {
                            ServicePointManagerHelper.EnableCertificateCheckIfNecessary(ftpConnection);
                        }
                    }
                }

        }

        public void Dispose()
        {   }
    }
}
