using System.IO;
using Microsoft.Azure.Storage;
using Microsoft.Azure.Storage.Blob;

namespace galvotor.Library.WindowsAzure.Storage
{
    /// <summary>
    /// One blob container of an Azure storage account, reached through its connection string.
    /// An invalid connection string throws in the constructor.
    /// </summary>
    public class BlobStorage
    {
        private readonly CloudBlobContainer _container;

        public BlobStorage(string connectionString, string containerName)
        {
            var account = CloudStorageAccount.Parse(connectionString);
            _container = account.CreateCloudBlobClient().GetContainerReference(containerName);
        }

        /// <summary>
        /// True when the container exists; a failing connection throws.
        /// </summary>
        public bool TestConnection()
        {
            return _container.Exists();
        }

        /// <summary>
        /// Uploads the stream from its current position as the named blob; without overWrite an
        /// existing blob of that name makes the upload fail.
        /// </summary>
        public void WriteBlobAsStream(string blobName, Stream stream, bool overWrite)
        {
            var blob = _container.GetBlockBlobReference(blobName);
            var condition = overWrite ? null : AccessCondition.GenerateIfNotExistsCondition();
            blob.UploadFromStream(stream, condition);
        }
    }
}
