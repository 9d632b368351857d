/*
 * Declares the data contracts that WCF's DataContractSerializer reads and writes for the
 * synchronization service: classes of auto-properties, each marked [DataMember], plus four
 * int-backed enums. The Name and Namespace of each [DataContract] fix the XML type on the wire, so
 * the CLR class name or namespace can change while those strings must stay as they are.
 * ProductSynchronisationForContract and ThemeSyncResult only hold arrays of the record types, and
 * ProductSynchronisationForContract is also sent as an argument of UpdateContractProducts. Every
 * class is partial, so members can be added in another file without editing these.
 */
namespace galvotor.Library.WcfClientManager.SynchronizationService {
    using System;
    using System.Runtime.Serialization;

    // The account-level data contracts of ISynchronizationService: what the portal sends of an
    // account, its contracts, products, users, roles, companies and themes. The clients map them
    // onto the local account-database entities (galvotor.Common.Objects.Account).

    [DataContract(Name="OfflineAccount", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineAccount {
        /// <summary>
        /// No [DataMember] here sets Name, so each element is named after its property, and
        /// renaming a property breaks the exchange with the service. None sets IsRequired either,
        /// so a member missing from a message keeps its default value, for example Guid.Empty for
        /// Id, null for Name or false for IsDeleted.
        /// </summary>
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public long MinimalVersion { get; set; }
        [DataMember] public DateTimeOffset LastModifiedOn { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OfflineContract", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineContract {
        /// <summary>
        /// Members without an Order are put on the wire in alphabetical order of their names, not
        /// in the order written here. Reordering these lines changes nothing, but adding or
        /// renaming a member can move it among the others.
        /// </summary>
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string ContractNumber { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// ProductId is a string in this contract, while OfflineContractProduct and
        /// OfflineProductVersion carry ProductId as a Guid. The CLR type decides how the element
        /// text is read, so changing either type changes what the service must send.
        /// </summary>
        [DataMember] public string ProductId { get; set; }
        /// <summary>
        /// These nullable dates come back null when the element is nil or absent. The non-nullable
        /// ServerTimeStamp instead falls back to default(DateTimeOffset) when absent.
        /// </summary>
        [DataMember] public DateTimeOffset? StartDate { get; set; }
        [DataMember] public DateTimeOffset? EndDate { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public long Version { get; set; }
        [DataMember] public string ContractOwnerId { get; set; }
        [DataMember] public string PartnerId { get; set; }
        [DataMember] public string DatabaseId { get; set; }
        [DataMember] public string PrivateKeyHash { get; set; }
        [DataMember] public bool IsDisabled { get; set; }
        [DataMember] public bool IsCorporateRatingEnabled { get; set; }
        [DataMember] public string CorporateRatingRelatedCompanyIds { get; set; }
        // The migration state is the shared enum of the account objects, sent as it is.
        [DataMember] public galvotor.Common.Objects.Account.Enums.MigrationEnum? ToMigrate { get; set; }
        [DataMember] public DateTimeOffset? MigratedOn { get; set; }
        [DataMember] public PlatformEnum Platform { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="OfflineContractProduct", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineContractProduct {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public Guid ContractId { get; set; }
        [DataMember] public Guid ProductId { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public int SortOrder { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OfflineProductVersion", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineProductVersion {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public Guid ProductId { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string AssemblyFile { get; set; }
        [DataMember] public string AssemblyName { get; set; }
        [DataMember] public string ClassName { get; set; }
        [DataMember] public ProductScopeEnum ProductScope { get; set; }
        [DataMember] public ProductTypeEnum ProductType { get; set; }
        [DataMember] public long Version { get; set; }
        /// <summary>
        /// Files reuses FileHash from the file-handler library, so its shape on the wire follows
        /// that type's own contract, not this namespace.
        /// </summary>
        [DataMember] public galvotor.Library.FileHandlers.FileHash[] Files { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="ProductSynchronisationForContract", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Product")]
    public partial class ProductSynchronisationForContract {
        [DataMember] public OfflineContractProduct[] OfflineContractProducts { get; set; }
        /// <summary>
        /// This is an array despite its singular name, and the element keeps that singular name.
        /// </summary>
        [DataMember] public OfflineProductVersion[] OfflineProductVersion { get; set; }
    }

    [DataContract(Name="OfflineCompany", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineCompany {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string CountryName { get; set; }
        [DataMember] public string BUSAAddressLine1 { get; set; }
        [DataMember] public string BUSAAddressLine2 { get; set; }
        [DataMember] public string BUSAAddressLine3 { get; set; }
        [DataMember] public string BUSACity { get; set; }
        [DataMember] public string BUSACountryName { get; set; }
        [DataMember] public string BUSAHouseNumber { get; set; }
        [DataMember] public string BUSAHouseNumberExtension { get; set; }
        [DataMember] public string BUSAPostalCode { get; set; }
        [DataMember] public string BUSARegion { get; set; }
        [DataMember] public string BUSAStreet { get; set; }
        [DataMember] public string PartnerSupportEmail { get; set; }
        [DataMember] public string PartnerReportingEmail { get; set; }
        [DataMember] public string PartnerSupportTelephone { get; set; }
        [DataMember] public string TradeRegisterIdentifier { get; set; }
        [DataMember] public string VatIdentifier { get; set; }
    }

    [DataContract(Name="OfflineRole", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineRole {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="OfflineUserContractRole", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineUserContractRole {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public Guid UserId { get; set; }
        /// <summary>
        /// ContractId is a string here, whereas UserId and RoleId are Guids; each property's type
        /// decides how its element is parsed.
        /// </summary>
        [DataMember] public string ContractId { get; set; }
        [DataMember] public Guid RoleId { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }

    [DataContract(Name="OfflineUser", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineUser {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string FullName { get; set; }
        [DataMember] public string PasswordHash { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    [DataContract(Name="ThemeSyncResult", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication.Theme")]
    public partial class ThemeSyncResult {
        /// <summary>
        /// ThemeSyncResult sits in the Communication.Theme namespace while the items in its arrays
        /// keep the Account namespace, because each type's own contract decides its XML namespace.
        /// </summary>
        [DataMember] public OfflineTheme[] Themes { get; set; }
        [DataMember] public OfflineThemeFile[] FileMetas { get; set; }
    }

    [DataContract(Name="OfflineTheme", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineTheme {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string AdditionalSettings { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
        // The theme's settings (written to settings.json) and the id of its logo (GetFileBlob).
        [DataMember] public string Content { get; set; }
        [DataMember] public string SmallLogoFileId { get; set; }
    }

    [DataContract(Name="OfflineThemeFile", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account")]
    public partial class OfflineThemeFile {
        /// <summary>
        /// The key property is named Guid, so its element is Guid rather than Id as in the other
        /// contracts.
        /// </summary>
        [DataMember] public Guid Guid { get; set; }
        [DataMember] public Guid ThemeId { get; set; }
        [DataMember] public string LocalFileName { get; set; }
        [DataMember] public string LocalFilePath { get; set; }
        [DataMember] public string ContentType { get; set; }
        [DataMember] public ThemeFileTypeEnum ThemeFileType { get; set; }
        [DataMember] public DateTimeOffset ServerTimeStamp { get; set; }
    }

    /// <summary>
    /// EnumMember without a Value puts the member's name on the wire (Release, not 2), so the names
    /// must stay as they are, and the numbers matter only where a value is cast or stored as an
    /// int. A value not listed among the members cannot be serialized.
    /// </summary>
    [DataContract(Name="PlatformEnum", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account.Enums")]
    public enum PlatformEnum : int {
        [EnumMember] Development = 0,
        [EnumMember] Stable = 1,
        [EnumMember] Release = 2,
        [EnumMember] All = 3,
        [EnumMember] Windows64Bits = 4,
    }

    [DataContract(Name="ProductScopeEnum", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account.Enums")]
    public enum ProductScopeEnum : int {
        [EnumMember] Offsite = 0,
        [EnumMember] System = 1,
    }

    [DataContract(Name="ProductTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account.Enums")]
    public enum ProductTypeEnum : int {
        [EnumMember] Application = 0,
        [EnumMember] Plugin = 1,
    }

    [DataContract(Name="ThemeFileTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Account.Enums")]
    public enum ThemeFileTypeEnum : int {
        [EnumMember] SmallLogo = 0,
        [EnumMember] LargeLogo = 1,
        [EnumMember] PrintLogo = 2,
    }
}
