// Stand-in of the vendor's portal: everything its data store holds, one JSON file per list
// (<list name>.json in the data folder).
using System.Collections.Generic;
using galvotor.Library.Wrappers;
using Sync = galvotor.Library.WcfClientManager.SynchronizationService;

namespace PortalServer.Store
{
    public class PortalState
    {
        public List<UserRecord> Users { get; set; } = new List<UserRecord>();
        public List<AccountRecord> Accounts { get; set; } = new List<AccountRecord>();
        public List<ContractRecord> Contracts { get; set; } = new List<ContractRecord>();
        public List<CompanyRecord> Companies { get; set; } = new List<CompanyRecord>();
        public List<Sync.OfflineRole> Roles { get; set; } = new List<Sync.OfflineRole>();
        public List<Sync.OfflineUserContractRole> UserContractRoles { get; set; } = new List<Sync.OfflineUserContractRole>();
        public List<ProductRecord> Products { get; set; } = new List<ProductRecord>();
        public List<Sync.OfflineContractProduct> ContractProducts { get; set; } = new List<Sync.OfflineContractProduct>();
        public List<ThemeRecord> Themes { get; set; } = new List<ThemeRecord>();
        public List<ThemeFileRecord> ThemeFiles { get; set; } = new List<ThemeFileRecord>();
        public List<TextRecord> Texts { get; set; } = new List<TextRecord>();
        public List<Sync.OffSiteNewsItem> News { get; set; } = new List<Sync.OffSiteNewsItem>();
        public List<Sync.OffSiteContractTemplate> Templates { get; set; } = new List<Sync.OffSiteContractTemplate>();
        public List<Sync.OffSiteContractTemplateStyle> TemplateStyles { get; set; } = new List<Sync.OffSiteContractTemplateStyle>();
        public List<Sync.OffSiteManagedListItem> ManagedListItems { get; set; } = new List<Sync.OffSiteManagedListItem>();
        /// <summary>The alternate download hosts (each serves IDownloadService).</summary>
        public List<HostDefinition> DownloadHosts { get; set; } = new List<HostDefinition>();
        public List<ContractDataRecord> ContractData { get; set; } = new List<ContractDataRecord>();
        public List<ReceivedRecord> Received { get; set; } = new List<ReceivedRecord>();
    }
}
