/*
 * Copies each exported file of the action data list into a destination folder on disk, reading it
 * through ExportedFileStreamReader. Transfer first makes sure the folder exists, then writes each
 * file under its FileName in that folder. Dispose does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.Common.Profile.ProfileObjectTypes;

namespace galvotor.Plugins.Base.FileTransfer.Actions
{
    public class DiskTransferAction : IDisposable
    {
        private DiskTransferSettings _settings;
        private DirectoryInfo _directory;
        private List<IActionDataHolder<ActionDataFileClass>> _actionDatas;

        public DiskTransferAction(DirectoryInfo directory, ref List<IActionDataHolder<ActionDataFileClass>> actionDatas, DiskTransferSettings settings)
        {
            this._settings = settings;
            this._directory = directory;
            this._actionDatas = actionDatas;
        }

        public void Transfer()
        {
            var dirInfo = new DirectoryInfo(this._settings.DestinationFolder);
            if (!dirInfo.Exists)
            {
                // The folder is created only when the settings allow it; without that, a missing
                // folder stops the transfer.
                if (this._settings.CreateDestinationFolder)
                    dirInfo.Create();
                else
                    throw new Exception("DiskTransferAction: Destination folder '" + dirInfo +
                                  "' does not exist and is not allowed to be created!");
            }

            // Each source gets its own reader and output stream. FileMode.Create replaces any
            // existing file of the same name, and both streams are disposed before the next file
            // starts.
            foreach (var source in this._actionDatas)
                using (var fileStreamReader = new ExportedFileStreamReader(_directory, source))
                using (var fs = new FileStream(Path.Combine(dirInfo.FullName,source.Data.FileName), FileMode.Create))
                {

                    // Copies in 4096-byte blocks from the reader's current position to the end.
                    fileStreamReader.FileStream.CopyTo(fs, 4096);
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                }
        }

        public void Dispose()
        {   }


       
    }
}
