using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using galvotor.Library.FileHandlers;
using galvotor.Library.Language.Objects;
using galvotor.Library.WcfClientManager;
using galvotor.Library.WebEnvironment;
using galvotor.Library.Wrappers;
using Xunit;
using SystemService = galvotor.Library.WcfClientManager.SystemService;
using SynchronizationService = galvotor.Library.WcfClientManager.SynchronizationService;
using LanguageService = galvotor.Library.WcfClientManager.LanguageService;
using DownloadService = galvotor.Library.WcfClientManager.DownloadService;

namespace galvotor.Tests.Portal
{
    [CollectionDefinition("Portal")]
    public class PortalCollection : ICollectionFixture<PortalFixture>
    {
    }

    /// <summary>
    /// Hosts the four portal services in this process with BasicHttpBinding at the addresses
    /// ProxyManager builds ({binding}://{host}:{port}/{Interface}.svc) on a free local port, and
    /// points the program's portal settings at them. The host name comes from PORTAL_TEST_HOST
    /// (default localhost).
    /// </summary>
    public sealed class PortalFixture : IDisposable
    {
        public readonly string Host = Environment.GetEnvironmentVariable("PORTAL_TEST_HOST") ?? "localhost";
        public readonly string Port = FreePort();
        public readonly TestSystemService SystemService = new TestSystemService();
        public readonly TestSynchronizationService SynchronizationService = new TestSynchronizationService();
        public readonly TestLanguageService LanguageService = new TestLanguageService();
        public readonly TestDownloadService DownloadService = new TestDownloadService();
        readonly List<ServiceHost> hosts = new List<ServiceHost>();

        public PortalFixture()
        {
            Open<SystemService.ISystemService>(SystemService);
            Open<SynchronizationService.ISynchronizationService>(SynchronizationService);
            Open<LanguageService.ILanguageService>(LanguageService);
            Open<DownloadService.IDownloadService>(DownloadService);

            // Only location and port are set: the binding stays the settings' default.
            GalvotorPortalSettings.PortalApiLocation = Host;
            GalvotorPortalSettings.PortalApiPort = Port;
            ProxyManager.ClearCache();
        }

        /// <summary>A local port on which nothing listens.</summary>
        public static string FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port.ToString();
        }

        void Open<T>(object service)
        {
            var host = new ServiceHost(service);
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            host.AddServiceEndpoint(typeof(T), binding, "http://" + Host + ":" + Port + "/" + typeof(T).Name + ".svc");
            host.Open();
            hosts.Add(host);
        }

        public void Dispose()
        {
            foreach (var host in hosts)
            {
                host.Close();
            }
            ProxyManager.ClearCache();
        }
    }

    /// <summary>What the test portal holds: one account with one contract, two users, a role,
    /// a company, a product of two files and the German texts.</summary>
    public static class PortalData
    {
        public static readonly Guid AccountId = new Guid("a0000000-0000-0000-0000-000000000001");
        public static readonly Guid ContractId = new Guid("c0000000-0000-0000-0000-000000000001");
        public static readonly Guid RoleId = new Guid("e0000000-0000-0000-0000-000000000001");
        public static readonly Guid CompanyId = new Guid("f0000000-0000-0000-0000-000000000001");
        public static readonly Guid FirstFileId = new Guid("b0000000-0000-0000-0000-000000000001");
        public static readonly Guid SecondFileId = new Guid("b0000000-0000-0000-0000-000000000002");
        public static readonly DateTimeOffset Created = new DateTimeOffset(2024, 3, 1, 8, 0, 0, TimeSpan.Zero);
        public static readonly DateTimeOffset CompaniesExtraTimeStamp = Created.AddDays(9);
        public static readonly DateTimeOffset TextsChangedOn = Created.AddDays(10);
        public const string ProductName = "OffSite";

        public static readonly SynchronizationService.OfflineAccount Account = new SynchronizationService.OfflineAccount
        {
            Id = AccountId, Name = "Test account", MinimalVersion = 12, LastModifiedOn = Created.AddDays(1)
        };

        public static readonly SynchronizationService.OfflineContract Contract = new SynchronizationService.OfflineContract
        {
            Id = ContractId, ContractNumber = "C-1001", Description = "Test contract", ProductId = "OffSite", Version = 7,
            StartDate = Created, PartnerId = CompanyId.ToString(), ContractOwnerId = CompanyId.ToString(),
            Platform = SynchronizationService.PlatformEnum.Release, ServerTimeStamp = Created.AddDays(2)
        };

        public static readonly SynchronizationService.OfflineUser[] Users =
        {
            new SynchronizationService.OfflineUser { Id = new Guid("d0000000-0000-0000-0000-000000000001"), Name = "alice", FullName = "Alice Example", PasswordHash = "hash-of-alice", ServerTimeStamp = Created.AddDays(3) },
            new SynchronizationService.OfflineUser { Id = new Guid("d0000000-0000-0000-0000-000000000002"), Name = "bob", FullName = "Bob Example", PasswordHash = null, ServerTimeStamp = Created.AddDays(4) },
        };

        public static readonly SynchronizationService.OfflineRole Role = new SynchronizationService.OfflineRole
        {
            Id = RoleId, Name = "Administrator", ServerTimeStamp = Created.AddDays(5)
        };

        public static readonly SynchronizationService.OfflineUserContractRole UserContractRole = new SynchronizationService.OfflineUserContractRole
        {
            Id = new Guid("e1000000-0000-0000-0000-000000000001"), UserId = Users[0].Id, ContractId = ContractId.ToString(), RoleId = RoleId, ServerTimeStamp = Created.AddDays(6)
        };

        public static readonly SynchronizationService.OfflineCompany Company = new SynchronizationService.OfflineCompany
        {
            Id = CompanyId, Name = "Acme", DisplayName = "Acme Ltd", BUSACity = "Springfield", VatIdentifier = "NL000099998B57", ServerTimeStamp = Created.AddDays(7)
        };

        public static readonly Dictionary<Guid, byte[]> FileContents = new Dictionary<Guid, byte[]>
        {
            { FirstFileId, new byte[] { 1, 2, 3, 4, 5 } },
            { SecondFileId, System.Text.Encoding.UTF8.GetBytes("second file") },
        };

        public static DownloadProductDefinitionWrapper ProductDefinition()
        {
            return new DownloadProductDefinitionWrapper
            {
                FileHashes = new List<FileHash>
                {
                    new FileHash { Id = FirstFileId, FileName = "OffSite.exe", RelativeLocation = "", Hash = "h1" },
                    new FileHash { Id = SecondFileId, FileName = "readme.txt", RelativeLocation = "docs", Hash = "h2" },
                }
            };
        }

        public static readonly Dictionary<string, List<TranslationItem>> Texts = new Dictionary<string, List<TranslationItem>>
        {
            {
                "de", new List<TranslationItem>
                {
                    new TranslationItem
                    {
                        MemberClassName = "galvotor.Library.Proxies.LanguageItems", MemberName = "FrmGalvotorProxyTitle",
                        MemberAttribute = new List<MemberAttribute> { new MemberAttribute { LanguageAttributeType = LanguageAttributeTypeEnum.LanguageItem, MemberText = "Proxy-Einstellungen" } }
                    },
                    new TranslationItem { MemberClassName = "galvotor.Library.Proxies.LanguageItems", MemberName = "ProxySettingsUserName", IsDeleted = true },
                }
            },
        };
    }

    /// <summary>The system service: the probe, the product definition and the product files. Operations the tests do not reach throw.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TestSystemService : SystemService.ISystemService
    {
        public int CentralDownloads;

        public SystemService.CommunicationResultWrapperOfDateTimeOffset5F2dSckg GetServerDateTimeUtc()
        {
            return new SystemService.CommunicationResultWrapperOfDateTimeOffset5F2dSckg { IsSuccessful = true, Result = DateTimeOffset.UtcNow };
        }

        public SystemService.CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF GetLatestVersionDefinitionForProduct(string product, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch)
        {
            if (product != PortalData.ProductName)
            {
                return new SystemService.CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF { IsSuccessful = false, ErrorList = new[] { "Unknown product " + product } };
            }
            return new SystemService.CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF { IsSuccessful = true, Result = PortalData.ProductDefinition() };
        }

        public System.IO.Stream GetSpecificFile(System.Guid buildFileId)
        {
            CentralDownloads++;
            return new MemoryStream(PortalData.FileContents[buildFileId]);
        }

        public SystemService.CommunicationResultWrapperOfLogonUsern_SZ_PX08k Logon(string userName, string passWord) { throw new NotSupportedException(); }
        public SystemService.CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg SetDatabaseId(System.Guid accountId, System.Guid databaseId, string databaseIdPath, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public string GetVersionNumber() { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfboolean IsVersionLatestForProduct(string product, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch, long currentVersion) { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfboolean CouldNotLoginWithoutUIOnPC(System.Guid userId, string pcName) { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfboolean SendCollectorSchedulerReport(System.Guid userId, System.Guid accountId, string title, string data) { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfboolean SendGenericMail(string to, string title, string data) { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfboolean SendGenericMailWithAttachments(string to, string title, string data, System.Nullable<System.Guid> id) { throw new NotSupportedException(); }
        public SystemService.UploadMailAttachmentResponse UploadMailAttachment(SystemService.UploadMailAttachment request) { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfArrayOfHostDefinitionLLUi80rF GetAlternateDownloadLocations(galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public System.IO.Stream GetFileBlob(System.Guid fileBlobId) { throw new NotSupportedException(); }
        public System.IO.Stream SynchronizeContexts(System.Nullable<System.DateTimeOffset> fromDate) { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfArrayOfOfflineProductVersion9Eu_PidF5 GetLatestVersionDefinitionForContract(System.Guid accountId, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch, System.DateTimeOffset localTimeStamp) { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfstring GetUrlForgotPassword() { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfstring GetUrlLicense() { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfstring GetUrlPrivacyPolicy() { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfstring GetUrlCollectorNews() { throw new NotSupportedException(); }
        public SystemService.CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg RequestSettingsUnlockForAccount(System.Guid accountId, System.Guid UserId) { throw new NotSupportedException(); }
        public SystemService.CommunicationResultWrapperOfboolean CreateDistributedDocumentMetaDataFromClient(string fileNameStored, string fileName, System.Guid storageKey, string location, SystemService.DistributedDocumentTypeEnum distributedDocumentType, string description, string contractId) { throw new NotSupportedException(); }
    }

    /// <summary>An alternate download host: the probe and the product files. Operations the tests do not reach throw.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TestDownloadService : DownloadService.IDownloadService
    {
        public int Downloads;

        public DownloadService.CommunicationResultWrapperOfDateTimeOffset5F2dSckg GetServerDateTimeUtc()
        {
            return new DownloadService.CommunicationResultWrapperOfDateTimeOffset5F2dSckg { IsSuccessful = true, Result = DateTimeOffset.UtcNow };
        }

        public System.IO.Stream GetSpecificFile(System.Guid buildFileId, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch)
        {
            Downloads++;
            return new MemoryStream(PortalData.FileContents[buildFileId]);
        }

        public void UploadDistributedFile(DownloadService.UploadStreamParameters request) { throw new NotSupportedException(); }
    }

    /// <summary>The language service: the texts of the languages in PortalData.Texts. Operations the tests do not reach throw.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TestLanguageService : LanguageService.ILanguageService
    {
        public LanguageService.CommunicationResultWrapperOfArrayOfTranslationItem SynchLanguageItemsForLanguage(string languageCode, System.DateTimeOffset timeStamp)
        {
            List<TranslationItem> items;
            if (!PortalData.Texts.TryGetValue(languageCode, out items))
            {
                return new LanguageService.CommunicationResultWrapperOfArrayOfTranslationItem { IsSuccessful = false, ErrorList = new[] { "Unknown language " + languageCode } };
            }
            return new LanguageService.CommunicationResultWrapperOfArrayOfTranslationItem { IsSuccessful = true, Result = items.ToArray(), LastServerTimeStamp = PortalData.TextsChangedOn };
        }

        public void UploadStream(LanguageService.UploadStreamParameters request) { throw new NotSupportedException(); }
        public void HandleFullUploadBuildFile(System.IO.Stream buildFile) { throw new NotSupportedException(); }
        public void HandleUploadedBuildFile(LanguageService.UploadBuildFileParameters request) { throw new NotSupportedException(); }
        public string MarkUploadFilesWithExistingIds(string buildUploadFiles) { throw new NotSupportedException(); }
        public void UploadPluginConfigItemStream(LanguageService.UploadPluginConfigItemStreamParameters request) { throw new NotSupportedException(); }
        public LanguageService.CommunicationResultWrapperOfArrayOfLanguage GetAvailableLanguages() { throw new NotSupportedException(); }
        public System.IO.Stream GetSelectedLanguagePack(System.Guid languagePackOid) { throw new NotSupportedException(); }
    }

    /// <summary>The synchronization service: the account-level data of the test account. Operations the tests do not reach throw.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TestSynchronizationService : SynchronizationService.ISynchronizationService
    {
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5 GetAccountByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch)
        {
            if (accountId != PortalData.AccountId)
            {
                return new SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5 { IsSuccessful = false, ErrorList = new[] { "Unknown account " + accountId } };
            }
            var result = new[] { PortalData.Account };
            return new SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineAccount9Eu_PidF5 { IsSuccessful = true, Result = result, ServerSideCount = result.Length, ServerSideMaxTimeStamp = PortalData.Account.LastModifiedOn };
        }

        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineContract9Eu_PidF5 GetContractsByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch)
        {
            var result = new[] { PortalData.Contract };
            return new SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineContract9Eu_PidF5 { IsSuccessful = true, Result = result, ServerSideCount = result.Length, ServerSideMaxTimeStamp = result.Max(e => e.ServerTimeStamp) };
        }

        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5 GetCompaniesByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp, System.DateTimeOffset timeStampExtra1)
        {
            var result = new[] { PortalData.Company };
            return new SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineCompany9Eu_PidF5 { IsSuccessful = true, Result = result, ServerSideCount = result.Length, ServerSideMaxTimeStamp = result.Max(e => e.ServerTimeStamp), ServerSideMaxTimeStampExtra1 = PortalData.CompaniesExtraTimeStamp };
        }

        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineRole9Eu_PidF5 GetRoles(System.DateTimeOffset timeStamp)
        {
            var result = new[] { PortalData.Role };
            return new SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineRole9Eu_PidF5 { IsSuccessful = true, Result = result, ServerSideCount = result.Length, ServerSideMaxTimeStamp = result.Max(e => e.ServerTimeStamp) };
        }

        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5 GetUserContractRolesByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp)
        {
            var result = new[] { PortalData.UserContractRole };
            return new SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineUserContractRole9Eu_PidF5 { IsSuccessful = true, Result = result, ServerSideCount = result.Length, ServerSideMaxTimeStamp = result.Max(e => e.ServerTimeStamp) };
        }

        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineUser9Eu_PidF5 GetUsersByAccountId(System.Guid accountId, System.DateTimeOffset timeStamp)
        {
            var result = PortalData.Users;
            return new SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineUser9Eu_PidF5 { IsSuccessful = true, Result = result, ServerSideCount = result.Length, ServerSideMaxTimeStamp = result.Max(e => e.ServerTimeStamp) };
        }

        public SynchronizationService.CommunicationSynchronisationResultWrapperOfProductSynchronisationForContractyHC54eqf UpdateContractProducts(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch, SynchronizationService.ProductSynchronisationForContract productSynchronisationForContract) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOfflineContractProduct9Eu_PidF5 GetContractProductsByContractId(System.Guid contractId, System.DateTimeOffset timeStamp) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfguiduHEDJ7Dj GetContractsToDeleteByAccountId(System.Guid accountId, System.Guid[] currentContractIds, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg SetDatabaseId(System.Guid contractId, System.Guid databaseId, string databaseIdPath, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d GetDefaultTheme(System.Guid themeId, System.DateTimeOffset timeStamp) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOflonguHEDJ7Dj GetAllContractVersionsBasedOnUserIds(System.Guid[] userIds) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfstring SetPrivateKeyHash(System.Guid contractId, string privateKeyHash, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfContractThemeSyncResult93HfOF9d GetClientThemesByContractId(System.Guid contractId, System.Guid[] themeIds, System.DateTimeOffset timeStamp) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfboolean CollectorUploadTable(System.Guid id, System.Guid contractId, SynchronizationService.CollectorUploadTableTypeEnum uploadType, int version, string content) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfConfigurationWrapperdCRFBRiO UploadAndRetrieveConfiguration(System.Guid contractId, System.Nullable<System.DateTimeOffset> localTimeStamp, SynchronizationService.ConfigurationWrapper configuration) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfWorkflowWrapperdCRFBRiO UploadAndRetrieveWorkflow(System.Guid contractId, System.Nullable<System.DateTimeOffset> localTimeStamp, SynchronizationService.WorkflowWrapper workflowWrapper) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfCustomTypeAndFieldDefinitionWrapperdCRFBRiO UploadAndRetrieveCustomTypeAndFieldDefinition(System.Guid contractId, System.Nullable<System.DateTimeOffset> localTimeStamp, SynchronizationService.CustomTypeAndFieldDefinitionWrapper customTypeAndFieldDefinitionWrapper) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteMapping7ZB3JhGp UpdateMappings(System.Guid contractId, System.DateTimeOffset localTimeStamp, SynchronizationService.OffSiteMapping[] toUpdate) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteDbDataQuery9iJWzoho UpdateDbDataQueries(System.Guid contractId, System.DateTimeOffset localTimeStamp, SynchronizationService.OffSiteDbDataQuery[] toUpdate) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteTabularDataQueryLDsDOdq_S UpdateTabularDataQueries(System.Guid contractId, System.DateTimeOffset localTimeStamp, SynchronizationService.OffSiteTabularDataQuery[] toUpdate) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteActionDependency9iJWzoho UpdateActionDependencies(System.Guid contractId, System.DateTimeOffset localTimeStamp, SynchronizationService.OffSiteActionDependency[] toUpdate) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteValueExpression7ZB3JhGp UpdateValueExpressions(System.Guid contractId, System.DateTimeOffset localTimeStamp, SynchronizationService.OffSiteValueExpression[] toUpdate) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeMapping9iJWzoho UpdateCodeMappings(System.Guid contractId, System.DateTimeOffset localTimeStamp, SynchronizationService.OffSiteCodeMapping[] toUpdate) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteCodeList9iJWzoho UpdateCodeLists(System.Guid contractId, System.DateTimeOffset localTimeStamp, SynchronizationService.OffSiteCodeList[] toUpdate) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteKeyRegistration9iJWzoho UpdateKeyRegistrations(System.Guid contractId, System.DateTimeOffset localTimeStamp, SynchronizationService.OffSiteKeyRegistration[] toUpdate) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractProductItem9iJWzoho GetContractProductItemsByContractId(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplate9iJWzoho GetContractTemplatesByContractId(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteContractTemplateStyle9iJWzoho GetContractTemplateStylesByContractId(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfboolean SynchronizeDatabaseSessions(System.Guid contractId, SynchronizationService.dtoSynchOnlineDatabaseSession[] databaseSessions, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteNewsItem9iJWzoho SynchronizeOffsiteNewsItems(System.Guid contractId, System.DateTimeOffset timeStamp, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg RequestSettingsUnlockForContract(System.Guid contractId, System.Guid userId) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfArrayOfOffSiteManagedListItem9iJWzoho GetManagedListItemsByContractId(System.Guid contractId, string typeName, System.DateTimeOffset timeStamp, System.DateTimeOffset timeStampExtra1, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfboolean LockContract(System.Guid contractId) { throw new NotSupportedException(); }
        public SynchronizationService.CommunicationSynchronisationResultWrapperOfboolean UploadMigrationBackup(System.Guid userId, System.Guid contractId, System.DateTimeOffset timeStamp, string content, string schedule, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch) { throw new NotSupportedException(); }
    }
}
