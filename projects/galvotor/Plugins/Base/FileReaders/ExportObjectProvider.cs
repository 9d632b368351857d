/*
 * Downloads the export file named in the action data to a temporary directory and streams its
 * elements as T through ExportObjectFileReader. GetElements is an iterator, so the download
 * happens only when enumeration starts, and the temporary file and its stream stay open until
 * enumeration ends or the enumerator is disposed.
 */
using System.Collections.Generic;
using System.IO;
using galvotor.OffSite.ServiceLayer;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.Plugins.Base.FileReaders
{
    public static partial class ExportObjectProvider
    {
        /// <summary>
        /// Forwards unchanged to GetElements.
        /// </summary>
        internal static IEnumerable<T> GetElementsForReflection<T>(IContractService contractService, IActionDataHolder<galvotor.OffSite.Objects.ActionData.BaseClasses.ActionDataFileClass> actionData)
        {
            return GetElements<T>(contractService, actionData);
        }

        public static IEnumerable<T> GetElements<T>(IContractService contractService, IActionDataHolder<galvotor.OffSite.Objects.ActionData.BaseClasses.ActionDataFileClass> actionData)
        {
            
            var localFileName = actionData.Data.FileName;

            //download the file 1 to 1 as is
            //should be an EOH file regardless of settings (we're dealing with EOH Export Objects here)
            using (var tempFileInfo = contractService.FileTransferService.DownloadFileToTempDir(actionData.Settings.ProfileOutputLink, localFileName))
            using (var tempFileInfoStream = tempFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The file is opened read-only with FileShare.Read and handed to the reader, which
                // closes it when disposed.
                using (var fileReader = new ExportObjectFileReader<T>(tempFileInfoStream))
                {
                    foreach (var element in fileReader.Elements())
                    {
                        yield return element;
                    }
                }
            }

        }

    }
}
