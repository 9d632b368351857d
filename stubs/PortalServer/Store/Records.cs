// Stand-in of the vendor's portal: the records of its data store. Where the portal sends a record as
// it keeps it, the store holds the service's own data contract (galvotor.dll); the records below add
// what the portal knows about it beyond that (owner ids, database ids, licence rows, file contents).
using System;
using System.Collections.Generic;
using galvotor.Library.FileHandlers;
using galvotor.Library.OffSiteEnvironment;
using Newtonsoft.Json.Linq;
using Sync = galvotor.Library.WcfClientManager.SynchronizationService;

namespace PortalServer.Store
{
    /// <summary>A portal user: PasswordHash is made as the program's login makes it
    /// (PortalStore.HashPassword), AccountIds are the accounts the user may open.</summary>
    public class UserRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string PasswordHash { get; set; }
        public List<Guid> AccountIds { get; set; } = new List<Guid>();
        public DateTimeOffset ServerTimeStamp { get; set; }
    }

    /// <summary>An account; CompaniesResetOn is the companies' ServerSideMaxTimeStampExtra1: a client
    /// that sends another value gets the whole list again.</summary>
    public class AccountRecord
    {
        public Sync.OfflineAccount Account { get; set; }
        public Guid? DatabaseId { get; set; }
        public string DatabaseIdPath { get; set; }
        public DateTimeOffset CompaniesResetOn { get; set; }
        public DateTimeOffset? SettingsUnlockedUntil { get; set; }
    }

    /// <summary>A contract of an account, with the ids of its client themes and the time stamp of
    /// its managed lists (their ServerSideMaxTimeStampExtra1).</summary>
    public class ContractRecord
    {
        public Guid AccountId { get; set; }
        public Sync.OfflineContract Contract { get; set; }
        public string DatabaseIdPath { get; set; }
        public List<Guid> ThemeIds { get; set; } = new List<Guid>();
        public DateTimeOffset ManagedListsResetOn { get; set; }
        public DateTimeOffset? SettingsUnlockedUntil { get; set; }
    }

    public class CompanyRecord
    {
        public Guid AccountId { get; set; }
        public Sync.OfflineCompany Company { get; set; }
    }

    /// <summary>A product (the program itself or a plugin) with its builds; PluginTypeNames and
    /// ActionTypeNames are the plugins and actions it holds: one licence row each.</summary>
    public class ProductRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string AssemblyName { get; set; }
        public string AssemblyFile { get; set; }
        public string ClassName { get; set; }
        public Sync.ProductScopeEnum ProductScope { get; set; }
        public Sync.ProductTypeEnum ProductType { get; set; }
        public List<string> PluginTypeNames { get; set; } = new List<string>();
        public List<string> ActionTypeNames { get; set; } = new List<string>();
        public List<BuildRecord> Builds { get; set; } = new List<BuildRecord>();
    }

    /// <summary>A build of a product: its version number, the branches it is served on (none: all)
    /// and its files (contents in the store's files folder under their ids).</summary>
    public class BuildRecord
    {
        public Guid Id { get; set; }
        public long Version { get; set; }
        public List<EnvironmentEnum> Branches { get; set; } = new List<EnvironmentEnum>();
        public List<FileHash> Files { get; set; } = new List<FileHash>();
        public DateTimeOffset ServerTimeStamp { get; set; }
    }

    /// <summary>A theme; its logo files are ThemeFileRecords (contents in the files folder).</summary>
    public class ThemeRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public Guid? SmallLogoFileId { get; set; }
        public Guid? LargeLogoFileId { get; set; }
        public Guid? PrintLogoFileId { get; set; }
        public DateTimeOffset ServerTimeStamp { get; set; }
    }

    public class ThemeFileRecord
    {
        public Guid Id { get; set; }
        public Guid ThemeId { get; set; }
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public string Hash { get; set; }
        public Sync.ThemeFileTypeEnum ThemeFileType { get; set; }
        public DateTimeOffset ServerTimeStamp { get; set; }
    }

    /// <summary>A text of a language as the language service sends it.</summary>
    public class TextRecord
    {
        public string LanguageCode { get; set; }
        public galvotor.Library.Language.Objects.TranslationItem Item { get; set; }
        public DateTimeOffset ServerTimeStamp { get; set; }
    }

    /// <summary>A record a client uploaded to a contract (configuration, workflows, mappings,
    /// database sessions ...): Type is its data contract's name, Item the record itself.</summary>
    public class ContractDataRecord
    {
        public Guid ContractId { get; set; }
        public string Type { get; set; }
        public string Id { get; set; }
        public DateTimeOffset ServerTimeStamp { get; set; }
        public JObject Item { get; set; }
    }

    /// <summary>What a client sent to the portal (mails, reports, uploads, settings unlocks, file
    /// downloads): the operation ("ISystemService.SendGenericMailWithAttachments") and its arguments.</summary>
    public class ReceivedRecord
    {
        public string Operation { get; set; }
        public DateTimeOffset On { get; set; }
        public JObject Arguments { get; set; }
    }
}
