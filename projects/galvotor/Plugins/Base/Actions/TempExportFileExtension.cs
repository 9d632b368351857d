using galvotor.Library;
using galvotor.Library.Extensions;
using galvotor.Library.Generics;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace galvotor.Plugins.Base.Actions
{
    /// <summary>
    /// Temp files are keyed by export file name plus sub task context, so the same export name used
    /// by two sub tasks gets two separate temp files.
    /// </summary>
    public static class TempExportFileExtension
    {
        /// <summary>
        /// Create or append an existing temp file in exportdirectory for export-setup
        /// NOTE: make sure the filestream will be disposed when not used, use "using(.....CreateOrAppendToFile)"
        /// </summary>
        /// <param name="value"></param>
        /// <param name="contractService"></param>
        /// <param name="currentType"></param>
        /// <param name="exportFileName"></param>
        /// <param name="subTaskContext"></param>
        /// <param name="fileListPropertyName"></param>
        /// <returns></returns>
        public static Stream CreateOrAppendToFile(this List<TempExportFiles> value, IContractService contractService, Type currentType, string exportFileName, SubTaskContext subTaskContext, string fileListPropertyName)
        {
            FileStream writeStream = null;

            //Find the temp file associated with the exportfile name

            var writeTempFile = value.Where((e) => e.ExportFileName == exportFileName && e.SubTaskContext == subTaskContext).FirstOrDefault();

            if (writeTempFile == null)
            {
                // The temp file is named by a fresh GUID inside the export directory, so its name
                // never carries the export file name; lookups must go through this list.
                var newGuid = Guid.NewGuid();

                //Create new one 
                writeTempFile = new TempExportFiles();
                writeTempFile.TempFileNameAndLocation = new FileInfo(Path.Combine(contractService.ExportPath.FullName, newGuid.ToString()));
                writeTempFile.ExportFileName = exportFileName;
                writeTempFile.SubTaskContext = subTaskContext;

                // The entry is added before the stream opens, so it stays in the list even if
                // opening the file then throws.
                value.Add(writeTempFile);
            }

            // Types and property names are kept without duplicates, so repeated calls for the same
            // type or property add nothing.
            if (!writeTempFile.Types.Contains(currentType))
            {
                writeTempFile.Types.Add(currentType);
            }

            if (!writeTempFile.FileListPropertyNames.Contains(fileListPropertyName))
            {
                writeTempFile.FileListPropertyNames.Add(fileListPropertyName);
            }

            //Open or create the writeStream
            if (File.Exists(writeTempFile.TempFileNameAndLocation.FullName))
            {
                //File exists append
                writeStream = new FileStream(writeTempFile.TempFileNameAndLocation.FullName, FileMode.Append);
            }
            else
            {
                //File does not exists create file
                writeStream = new FileStream(writeTempFile.TempFileNameAndLocation.FullName, FileMode.Create);
            }

            // The caller owns the returned stream and must dispose it; a second call for the same
            // file while it is still open will fail to open it.
            return writeStream;
        }

        /// <summary>
        /// Gets a file by export filename
        /// </summary>
        /// <param name="value"></param>
        /// <param name="contractService"></param>
        /// <param name="exportFileName"></param>
        /// <param name="subTaskContext"></param>
        /// <returns></returns>
        public static TempExportFiles GetByExportFileName(this List<TempExportFiles> value, IContractService contractService, string exportFileName, SubTaskContext subTaskContext)
        {
            //Gets the temp file by exportFileName

            var newReadTempFile = value.Where((e) => e.ExportFileName == exportFileName && e.SubTaskContext == subTaskContext).FirstOrDefault();

            // Returns null when no entry matches both the export file name and the sub task
            // context.
            return newReadTempFile;
        }

        /// <summary>
        /// Gets a file by temp file name and location
        /// </summary>
        /// <param name="value"></param>
        /// <param name="contractService"></param>
        /// <param name="tempFileName"></param>
        /// <param name="subTaskContext"></param>
        /// <returns></returns>
        public static TempExportFiles GetByTempFileName(this List<TempExportFiles> value, IContractService contractService, string tempFileName, SubTaskContext subTaskContext)
        {
            //Gets the temp file by temp filename and location

            var newReadTempFile = value.Where((e) => e.TempFileNameAndLocation.Name == tempFileName && e.SubTaskContext == subTaskContext).FirstOrDefault();

            // Matches on FileInfo.Name, which holds only the GUID file name without its directory.
            return newReadTempFile;
        }

        /// <summary>
        /// Gets the file based on the filelist property of the subtask
        /// </summary>
        /// <param name="value"></param>
        /// <param name="contractService"></param>
        /// <param name="fileListPropertyName"></param>
        /// <param name="subTaskContext"></param>
        /// <returns></returns>
        public static IEnumerable<TempExportFiles> GetByFileListPropertyName(this List<TempExportFiles> value, IContractService contractService, string fileListPropertyName, SubTaskContext subTaskContext)
        {
            // Lazily filtered: the result reflects the list as it is when enumerated, not when
            // this method is called.
            return value.Where((e) => e.FileListPropertyNames.Any((f) => f == fileListPropertyName) && e.SubTaskContext == subTaskContext);
        }

        /// <summary>
        /// Gets the file based on the filelist property of the subtask
        /// </summary>
        /// <param name="value"></param>
        /// <param name="contractService"></param>
        /// <param name="fileListPropertyName"></param>
        /// <param name="subTaskContext"></param>
        /// <returns></returns>
        public static IEnumerable<TempExportFiles> GetByFileListPropertyName<T>(this List<TempExportFiles> value, IContractService contractService, Expression<Func<T, object>> fileListPropertyName, SubTaskContext subTaskContext)
        {
            // The name is built from the member path of the lambda, so it must match the string
            // stored through CreateOrAppendToFile for the same property.
            var name = ReflectionHelper.GetMemberNameWithTypeAndPath(fileListPropertyName.Body);

            return value.Where((e) => e.FileListPropertyNames.Where((f) => f == name).Any() && e.SubTaskContext == subTaskContext);
        }
    }
}
