/*
 * Uploads every exported file of the action data list over one SFTP session. Transfer connects
 * once and applies the timeout and the optional remote directory. For each file it then starts an
 * asynchronous upload, polls it until it completes and ends it before opening the next file. The
 * session is disconnected after the last file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using Renci.SshNet.Sftp;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.Tools;
using galvotor.Library.OffSiteEnvironment;
using Renci.SshNet;

namespace galvotor.Plugins.Base.FileTransfer.Actions
{
    public class SFTPTransferAction : IDisposable
    {
        private SFTPTransferSettings _settings;
        private DirectoryInfo _directory;
        private List<IActionDataHolder<ActionDataFileClass>> _actionDatas;

        public SFTPTransferAction(DirectoryInfo directory, ref List<IActionDataHolder<ActionDataFileClass>> actionDatas, SFTPTransferSettings settings)
        {
            _settings = settings;
            _directory = directory;
            _actionDatas = actionDatas;
        }

        public void Transfer()
        {
            using (var sftpSettings = new SftpConnection(_settings))
            using (var sftpConnect = sftpSettings.GetSftpClient())
            {
                // The timeout and the directory change are applied after Connect; the directory
                // change makes relative file names below resolve against RemotePath.
                sftpConnect.Connect();
                sftpConnect.OperationTimeout = _settings.Timeout;
                if (_settings.RemotePath.Length > 0)
                    sftpConnect.ChangeDirectory(_settings.RemotePath);

                for (var i = 0; i < _actionDatas.Count(); i++)
                {
                    var source = _actionDatas.ElementAt(i);
                    {
                        SftpUploadAsyncResult sftpAsyncResult;
                        using (var fileStreamReader = new ExportedFileStreamReader(_directory, source))
                        {
                            // The reader's stream must stay open until EndUploadFile returns,
                            // which is why the using block encloses the whole wait.
                            var asyncResult = sftpConnect.BeginUploadFile(fileStreamReader.FileStream, source.Data.FileName);
                            do
                            {
                                // Each check waits 250 ms by spinning on a stopwatch, so an upload
                                // that finishes just after a check is noticed up to 250 ms later.
                                var pollingStopWatch = Stopwatch.StartNew();
                                do { }
                                while (pollingStopWatch.ElapsedMilliseconds < 250);
                                sftpAsyncResult = (SftpUploadAsyncResult)asyncResult;
                            }
                            while (sftpAsyncResult.IsCompleted == false);
                            // EndUploadFile completes the operation and raises any error the
                            // upload hit; that error stops the loop and skips Disconnect, but the
                            // using blocks still dispose the client.
                            sftpConnect.EndUploadFile(asyncResult);
                        }

                        if (GalvotorSettings.IsDebug)
                            Console.WriteLine(@"Uploaded file '{0}'", source.Data.FileName);
                    }
                }

                sftpConnect.Disconnect();
            }
        }

        private Byte[] GetBytesFromFingerPrintString(string value)
        {
            //should look like this:
            // 50:63:b8:6c:91:1c:ad:5e:bb:6a:5d:3b:9c:8c:92:9f
            return value
                .Split(':')
                .Select(x => Convert.ToByte(x, 16))
                .ToArray();
        }

        public void Dispose()
        {
            
        }
    }
}
