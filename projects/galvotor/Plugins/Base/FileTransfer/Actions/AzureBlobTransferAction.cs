/*
 * Uploads each exported file of the action data list to one Azure blob container, reading it
 * through ExportedFileStreamReader and naming the blob after the file name without its directory
 * part. Dispose does nothing, since the class keeps no resource open between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.WindowsAzure.Storage;

namespace galvotor.Plugins.Base.FileTransfer.Actions
{
    public class AzureBlobTransferAction : IDisposable
    {
        private AzureBlobTransferSettings _settings;
        private DirectoryInfo _directory;
        private List<IActionDataHolder<ActionDataFileClass>> _actionDatas;

        public AzureBlobTransferAction(DirectoryInfo directory, ref List<IActionDataHolder<ActionDataFileClass>> actionDatas, AzureBlobTransferSettings settings)
        {
            this._settings = settings;
            this._directory = directory;
            this._actionDatas = actionDatas;
        }

        public void Transfer()
        {
            // One BlobStorage is created per Transfer call and reused for every file; a null
            // connection string is passed on as null.
            var blobStorage = new BlobStorage(this._settings.ConnectionString?.GetDecryptedString(), this._settings.ContainerName);

            foreach (var source in this._actionDatas)
                using (var fileStreamReader = new ExportedFileStreamReader(_directory, source))
                {
                    var fileInfo = new FileInfo(source.Data.FileName);
                    blobStorage.WriteBlobAsStream(fileInfo.Name, fileStreamReader.Stream, true);
                }
        }

        public void Dispose()
        {   }
    }
}
