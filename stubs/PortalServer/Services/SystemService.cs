// Stand-in of the vendor's portal: its system service (ISystemService of galvotor.dll). Answers the
// operations the program calls from the store; the others throw NotSupportedException.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Wrappers;
using PortalServer.Store;
using Sys = galvotor.Library.WcfClientManager.SystemService;

namespace PortalServer.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue, IncludeExceptionDetailInFaults = true)]
    public class SystemService : Sys.ISystemService
    {
        /// <summary>How long a granted settings unlock lasts.</summary>
        public static readonly TimeSpan SettingsUnlockDuration = TimeSpan.FromMinutes(30);

        readonly PortalStore store;

        public SystemService(PortalStore store)
        {
            this.store = store;
        }

        public Sys.CommunicationResultWrapperOfDateTimeOffset5F2dSckg GetServerDateTimeUtc()
        {
            return Reply.Ok<Sys.CommunicationResultWrapperOfDateTimeOffset5F2dSckg>(DateTimeOffset.UtcNow);
        }

        public Sys.CommunicationResultWrapperOfLogonUsern_SZ_PX08k Logon(string userName, string passWord)
        {
            lock (store)
            {
                UserRecord user = store.State.Users.FirstOrDefault(u => string.Equals(u.Name, userName, StringComparison.OrdinalIgnoreCase));
                if (user == null || PortalStore.HashPassword(user.Id, passWord) != user.PasswordHash)
                {
                    return Reply.Fail<Sys.CommunicationResultWrapperOfLogonUsern_SZ_PX08k>("Invalid user name or password");
                }
                return Reply.Ok<Sys.CommunicationResultWrapperOfLogonUsern_SZ_PX08k>(new Sys.LogonUser { Id = user.Id, Name = user.Name, FullName = user.FullName, PasswordHash = user.PasswordHash, AccountIds = user.AccountIds.ToArray() });
            }
        }

        /// <summary>Records the account's database (id and path) and confirms it.</summary>
        public Sys.CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg SetDatabaseId(Guid accountId, Guid databaseId, string databaseIdPath, EnvironmentEnum branch)
        {
            lock (store)
            {
                AccountRecord account = store.State.Account(accountId);
                if (account == null)
                {
                    return Reply.Fail<Sys.CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg>("Unknown account " + accountId);
                }
                account.DatabaseId = databaseId;
                account.DatabaseIdPath = databaseIdPath;
                store.Save();
                return Reply.Ok<Sys.CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg>(account.DatabaseId);
            }
        }

        public Sys.CommunicationResultWrapperOfboolean IsVersionLatestForProduct(string product, EnvironmentEnum branch, long currentVersion)
        {
            lock (store)
            {
                BuildRecord build = store.State.Product(product)?.LatestBuild(branch);
                if (build == null)
                {
                    return Reply.Fail<Sys.CommunicationResultWrapperOfboolean>(NoBuild(product, branch));
                }
                return Reply.Ok<Sys.CommunicationResultWrapperOfboolean>(currentVersion >= build.Version);
            }
        }

        /// <summary>The files of the newest build and the alternate hosts that serve them.</summary>
        public Sys.CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF GetLatestVersionDefinitionForProduct(string product, EnvironmentEnum branch)
        {
            lock (store)
            {
                BuildRecord build = store.State.Product(product)?.LatestBuild(branch);
                if (build == null)
                {
                    return Reply.Fail<Sys.CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF>(NoBuild(product, branch));
                }
                return Reply.Ok<Sys.CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF>(new DownloadProductDefinitionWrapper { FileHashes = build.Files, DownloadHostDefinitions = store.State.DownloadHosts });
            }
        }

        string NoBuild(string product, EnvironmentEnum branch)
        {
            return store.State.Product(product) == null ? "Unknown product " + product : "No build of " + product + " for branch " + branch;
        }

        public Sys.CommunicationResultWrapperOfArrayOfHostDefinitionLLUi80rF GetAlternateDownloadLocations(EnvironmentEnum branch)
        {
            lock (store)
            {
                return Reply.Ok<Sys.CommunicationResultWrapperOfArrayOfHostDefinitionLLUi80rF>(store.State.DownloadHosts.ToList());
            }
        }

        public Stream GetSpecificFile(Guid buildFileId)
        {
            return ReadFile(store, "ISystemService.GetSpecificFile", buildFileId);
        }

        /// <summary>A theme's logo.</summary>
        public Stream GetFileBlob(Guid fileBlobId)
        {
            return ReadFile(store, "ISystemService.GetFileBlob", fileBlobId);
        }

        /// <summary>The content of a file of the store; the download is kept in the store.</summary>
        public static Stream ReadFile(PortalStore store, string operation, Guid fileId)
        {
            lock (store)
            {
                if (!File.Exists(store.FilePath(fileId)))
                {
                    throw new FaultException("Unknown file " + fileId);
                }
                store.Receive(operation, new { fileId });
                return new MemoryStream(File.ReadAllBytes(store.FilePath(fileId)));
            }
        }

        public Sys.CommunicationResultWrapperOfboolean SendCollectorSchedulerReport(Guid userId, Guid accountId, string title, string data)
        {
            return Received<Sys.CommunicationResultWrapperOfboolean>("ISystemService.SendCollectorSchedulerReport", new { userId, accountId, title, data });
        }

        public Sys.CommunicationResultWrapperOfboolean SendGenericMailWithAttachments(string to, string title, string data, Guid? id)
        {
            return Received<Sys.CommunicationResultWrapperOfboolean>("ISystemService.SendGenericMailWithAttachments", new { to, title, data, id });
        }

        public Sys.CommunicationResultWrapperOfboolean CreateDistributedDocumentMetaDataFromClient(string fileNameStored, string fileName, Guid storageKey, string location, Sys.DistributedDocumentTypeEnum distributedDocumentType, string description, string contractId)
        {
            return Received<Sys.CommunicationResultWrapperOfboolean>("ISystemService.CreateDistributedDocumentMetaDataFromClient", new { fileNameStored, fileName, storageKey, location, distributedDocumentType, description, contractId });
        }

        T Received<T>(string operation, object arguments) where T : new()
        {
            lock (store)
            {
                store.Receive(operation, arguments);
                return Reply.Ok<T>(true);
            }
        }

        /// <summary>Granted (for SettingsUnlockDuration) to a user with a role on a contract of the
        /// account, refused (no duration) to others.</summary>
        public Sys.CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg RequestSettingsUnlockForAccount(Guid accountId, Guid UserId)
        {
            lock (store)
            {
                AccountRecord account = store.State.Account(accountId);
                if (account == null)
                {
                    return Reply.Fail<Sys.CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg>("Unknown account " + accountId);
                }
                bool granted = store.State.ContractsOf(accountId).Any(c => store.State.HasRoleOn(UserId, c.Contract.Id));
                account.SettingsUnlockedUntil = granted ? DateTimeOffset.UtcNow + SettingsUnlockDuration : (DateTimeOffset?)null;
                store.Receive("ISystemService.RequestSettingsUnlockForAccount", new { accountId, userId = UserId, granted });
                return Reply.Ok<Sys.CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg>(granted ? SettingsUnlockDuration : (TimeSpan?)null);
            }
        }

        public string GetVersionNumber() { throw NotCalled(); }
        public Sys.CommunicationResultWrapperOfboolean CouldNotLoginWithoutUIOnPC(Guid userId, string pcName) { throw NotCalled(); }
        public Sys.CommunicationResultWrapperOfboolean SendGenericMail(string to, string title, string data) { throw NotCalled(); }
        public Sys.UploadMailAttachmentResponse UploadMailAttachment(Sys.UploadMailAttachment request) { throw NotCalled(); }
        public Stream SynchronizeContexts(DateTimeOffset? fromDate) { throw NotCalled(); }
        public Sys.CommunicationResultWrapperOfArrayOfOfflineProductVersion9Eu_PidF5 GetLatestVersionDefinitionForContract(Guid accountId, EnvironmentEnum branch, DateTimeOffset localTimeStamp) { throw NotCalled(); }
        public Sys.CommunicationResultWrapperOfstring GetUrlForgotPassword() { throw NotCalled(); }
        public Sys.CommunicationResultWrapperOfstring GetUrlLicense() { throw NotCalled(); }
        public Sys.CommunicationResultWrapperOfstring GetUrlPrivacyPolicy() { throw NotCalled(); }
        public Sys.CommunicationResultWrapperOfstring GetUrlCollectorNews() { throw NotCalled(); }

        /// <summary>For the operations that nothing in the program calls.</summary>
        public static Exception NotCalled()
        {
            return new NotSupportedException("The portal stand-in does not serve this operation: the program does not call it.");
        }
    }
}
