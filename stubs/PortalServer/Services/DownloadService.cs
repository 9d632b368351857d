// Stand-in of the vendor's portal: its download service (IDownloadService of galvotor.dll), which
// alternate download hosts serve too: the probe, the product files and the upload of distributed
// files (database dumps, log files), kept in the store's uploads folder.
using System;
using System.IO;
using System.ServiceModel;
using galvotor.Library.OffSiteEnvironment;
using PortalServer.Store;
using Dl = galvotor.Library.WcfClientManager.DownloadService;

namespace PortalServer.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue, IncludeExceptionDetailInFaults = true)]
    public class DownloadService : Dl.IDownloadService
    {
        readonly PortalStore store;

        public DownloadService(PortalStore store)
        {
            this.store = store;
        }

        public Dl.CommunicationResultWrapperOfDateTimeOffset5F2dSckg GetServerDateTimeUtc()
        {
            return Reply.Ok<Dl.CommunicationResultWrapperOfDateTimeOffset5F2dSckg>(DateTimeOffset.UtcNow);
        }

        public Stream GetSpecificFile(Guid buildFileId, EnvironmentEnum branch)
        {
            return SystemService.ReadFile(store, "IDownloadService.GetSpecificFile", buildFileId);
        }

        /// <summary>Stores the file as uploads/&lt;time&gt;_&lt;file name&gt; and keeps its headers.</summary>
        public void UploadDistributedFile(Dl.UploadStreamParameters request)
        {
            var content = new MemoryStream();
            request.StreamHolder.CopyTo(content);
            lock (store)
            {
                string storedAs = DateTimeOffset.UtcNow.ToString("yyyyMMddHHmmssfffffff") + "_" + Path.GetFileName(request.FileName ?? "file");
                File.WriteAllBytes(Path.Combine(store.Folder.FullName, "uploads", storedAs), content.ToArray());
                store.Receive("IDownloadService.UploadDistributedFile", new { request.FileName, request.Branch, request.HashKey, request.FileKey, Length = content.Length, StoredAs = storedAs });
            }
        }
    }
}
