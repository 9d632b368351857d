// Stand-in of the vendor's portal: what its store holds after the first start. One account with one
// contract, two users (user name = password), two roles, two companies, the program as a product, the
// contract's application product (the program build beside this server: the ApplicationStarter with
// galvotor.dll and its libraries) and one plugin product (the DLL of stubs/ExamplePlugin) with their
// builds and files, the contract's default workflow with the plugin's actions, a default theme and
// a client theme with logos, German and English texts (one German text removed) and a news item.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using galvotor.Library.FileHandlers;
using galvotor.Library.Language.Objects;
using galvotor.Library.Zips;
using galvotor.OffSite.Objects.OffSite.Enums;
using Sync = galvotor.Library.WcfClientManager.SynchronizationService;

namespace PortalServer.Store
{
    public static class PortalSeed
    {
        public static readonly Guid AccountId = new Guid("a0000000-0000-4000-8000-000000000001");
        public static readonly Guid ContractId = new Guid("c0000000-0000-4000-8000-000000000001");
        public static readonly Guid DemoUserId = new Guid("d0000000-0000-4000-8000-000000000001");
        public static readonly Guid ViewerUserId = new Guid("d0000000-0000-4000-8000-000000000002");
        public static readonly Guid AdministratorRoleId = new Guid("e0000000-0000-4000-8000-000000000001");
        public static readonly Guid UserRoleId = new Guid("e0000000-0000-4000-8000-000000000002");
        public static readonly Guid OwnerCompanyId = new Guid("f0000000-0000-4000-8000-000000000001");
        public static readonly Guid PartnerCompanyId = new Guid("f0000000-0000-4000-8000-000000000002");
        public static readonly Guid ProgramProductId = new Guid("90000000-0000-4000-8000-000000000001");
        public static readonly Guid PluginProductId = new Guid("90000000-0000-4000-8000-000000000002");
        public static readonly Guid ApplicationProductId = new Guid("90000000-0000-4000-8000-000000000003");
        static readonly Guid PluginContractProductId = new Guid("91000000-0000-4000-8000-000000000002");
        public static readonly Guid WorkflowId = new Guid("92000000-0000-4000-8000-000000000001");
        public static readonly Guid DefaultThemeId = new Guid("70000000-0000-4000-8000-000000000001");
        public static readonly Guid ClientThemeId = new Guid("70000000-0000-4000-8000-000000000002");
        public const string ProgramProductName = "OffSite";
        public const string PluginTypeName = "galvotor.Plugins.Example.ExamplePlugin";
        public const string PluginImportActionTypeName = "galvotor.Plugins.Example.ExampleImportAction";
        public const string PluginExportActionTypeName = "galvotor.Plugins.Example.ExampleExportAction";

        /// <summary>The stand-in plugin's DLL (stubs/ExamplePlugin), which the build embeds in this
        /// assembly (as a file in the program's folders it would be loaded by the program's resolver,
        /// which loads every DLL below the program's folder).</summary>
        public static byte[] PluginAssembly()
        {
            using (Stream resource = typeof(PortalSeed).Assembly.GetManifestResourceStream("galvotor.Plugins.Example.dll"))
            {
                var bytes = new MemoryStream();
                resource.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        public const long ContractVersion = 1;

        /// <summary>32x32 PNG logos, one colour each.</summary>
        const string BlueLogo = "iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAIAAAD8GO2jAAAAKklEQVR42mOQt4qnKWIYtWDUglELRi0YtWDUglELRi0YtWDUglELhooFABGS4B8StN70AAAAAElFTkSuQmCC";
        const string GreenLogo = "iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAIAAAD8GO2jAAAAKElEQVR42u3NMQ0AAAgDsElFCtKngoOkSf8mO7cEAoFAIBAIBALBl6DKWYAuSSTHIgAAAABJRU5ErkJggg==";

        public static void Seed(PortalStore store)
        {
            PortalState s = store.State;
            var account = new Sync.OfflineAccount { Id = AccountId, Name = "Demo account", MinimalVersion = 0, LastModifiedOn = store.Stamp() };
            s.Accounts.Add(new AccountRecord { Account = account, CompaniesResetOn = store.Stamp() });
            s.Companies.Add(new CompanyRecord { AccountId = AccountId, Company = new Sync.OfflineCompany { Id = OwnerCompanyId, Name = "Demo", DisplayName = "Demo Ltd", BUSAStreet = "Main Street", BUSAHouseNumber = "1", BUSAPostalCode = "1000", BUSACity = "Springfield", CountryName = "Netherlands", VatIdentifier = "NL000099998B57", ServerTimeStamp = store.Stamp() } });
            s.Companies.Add(new CompanyRecord { AccountId = AccountId, Company = new Sync.OfflineCompany { Id = PartnerCompanyId, Name = "Partner", DisplayName = "Partner GmbH", BUSACity = "Shelbyville", CountryName = "Germany", PartnerSupportEmail = "support@partner.invalid", PartnerReportingEmail = "reports@partner.invalid", PartnerSupportTelephone = "+49 30 000000", ServerTimeStamp = store.Stamp() } });
            s.Contracts.Add(new ContractRecord
            {
                AccountId = AccountId,
                ThemeIds = new List<Guid> { ClientThemeId },
                ManagedListsResetOn = store.Stamp(),
                Contract = new Sync.OfflineContract { Id = ContractId, ContractNumber = "C-1001", Description = "Demo contract", ProductId = ApplicationProductId.ToString(), Version = ContractVersion, StartDate = new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.Zero), ContractOwnerId = OwnerCompanyId.ToString(), PartnerId = PartnerCompanyId.ToString(), Platform = Sync.PlatformEnum.Release, ServerTimeStamp = store.Stamp() }
            });
            s.Users.Add(new UserRecord { Id = DemoUserId, Name = "demo", FullName = "Demo User", PasswordHash = PortalStore.HashPassword(DemoUserId, "demo"), AccountIds = { AccountId }, ServerTimeStamp = store.Stamp() });
            s.Users.Add(new UserRecord { Id = ViewerUserId, Name = "viewer", FullName = "Viewer User", PasswordHash = PortalStore.HashPassword(ViewerUserId, "viewer"), AccountIds = { AccountId }, ServerTimeStamp = store.Stamp() });
            s.Roles.Add(new Sync.OfflineRole { Id = AdministratorRoleId, Name = "Administrator", ServerTimeStamp = store.Stamp() });
            s.Roles.Add(new Sync.OfflineRole { Id = UserRoleId, Name = "User", ServerTimeStamp = store.Stamp() });
            s.UserContractRoles.Add(new Sync.OfflineUserContractRole { Id = new Guid("e1000000-0000-4000-8000-000000000001"), UserId = DemoUserId, ContractId = ContractId.ToString(), RoleId = AdministratorRoleId, ServerTimeStamp = store.Stamp() });
            s.UserContractRoles.Add(new Sync.OfflineUserContractRole { Id = new Guid("e1000000-0000-4000-8000-000000000002"), UserId = ViewerUserId, ContractId = ContractId.ToString(), RoleId = UserRoleId, ServerTimeStamp = store.Stamp() });
            SeedProducts(store);
            SeedWorkflow(store);
            SeedThemes(store);
            SeedTexts(store);
            s.News.Add(new Sync.OffSiteNewsItem { Id = "5e000000-0000-4000-8000-000000000001", Title = "Welcome", Summary = "The demo portal is running.", Content = "This portal is a local stand-in.", CreatedOn = store.Stamp(), ServerTimeStamp = store.Stamp() });
        }

        static void SeedProducts(PortalStore store)
        {
            PortalState s = store.State;
            var program = new ProductRecord { Id = ProgramProductId, Name = ProgramProductName, AssemblyName = "galvotor", AssemblyFile = "galvotor.dll", ProductScope = Sync.ProductScopeEnum.System, ProductType = Sync.ProductTypeEnum.Application };
            program.Builds.Add(Build(store, "b0000000-0000-4000-8000-000000000001",
                File(store, "b1000000-0000-4000-8000-000000000001", "version.json", "", "{\"ProductName\":\"" + ProgramProductName + "\",\"SolutionChangeSet\":" + ContractVersion + "}"),
                File(store, "b1000000-0000-4000-8000-000000000002", "readme.txt", "docs", "The program as the demo portal delivers it.\n")));
            var plugin = new ProductRecord
            {
                Id = PluginProductId, Name = "Example plugin", AssemblyName = "galvotor.Plugins.Example", AssemblyFile = "galvotor.Plugins.Example.dll", ClassName = PluginTypeName,
                ProductScope = Sync.ProductScopeEnum.Offsite, ProductType = Sync.ProductTypeEnum.Plugin,
                PluginTypeNames = { PluginTypeName },
                ActionTypeNames = { PluginImportActionTypeName, PluginExportActionTypeName }
            };
            plugin.Builds.Add(Build(store, "b0000000-0000-4000-8000-000000000002",
                File(store, "b1000000-0000-4000-8000-000000000003", "version.json", "", VersionFile(plugin)),
                File(store, "b1000000-0000-4000-8000-000000000004", plugin.AssemblyFile, "", PluginAssembly())));
            var application = new ProductRecord { Id = ApplicationProductId, Name = "OffSite application", AssemblyName = "galvotor.OffSite.Application", AssemblyFile = "galvotor.dll", ProductScope = Sync.ProductScopeEnum.Offsite, ProductType = Sync.ProductTypeEnum.Application };
            var applicationFiles = new List<FileHash> { File(store, "b1000000-0000-4000-8000-000000000005", "version.json", "", VersionFile(application)) };
            DirectoryInfo build = new FileInfo(typeof(PortalSeed).Assembly.Location).Directory;
            foreach (FileInfo file in build.GetFiles("ApplicationStarter.exe*").Concat(build.GetFiles("*.dll*")).Concat(build.GetFiles("*.so")))
            {
                applicationFiles.Add(File(store, Guid.NewGuid().ToString(), file.Name, "", System.IO.File.ReadAllBytes(file.FullName)));
            }
            application.Builds.Add(Build(store, "b0000000-0000-4000-8000-000000000003", applicationFiles.ToArray()));
            s.Products.Add(program);
            s.Products.Add(plugin);
            s.Products.Add(application);
            s.ContractProducts.Add(new Sync.OfflineContractProduct { Id = new Guid("91000000-0000-4000-8000-000000000001"), ContractId = ContractId, ProductId = ApplicationProductId, Description = application.Name, SortOrder = 0, ServerTimeStamp = store.Stamp() });
            s.ContractProducts.Add(new Sync.OfflineContractProduct { Id = PluginContractProductId, ContractId = ContractId, ProductId = PluginProductId, Description = plugin.Name, SortOrder = 1, ServerTimeStamp = store.Stamp() });
        }

        /// <summary>The contract's default workflow, as a client uploads it: it imports, validates and
        /// exports, and names the plugin's import and export action (by the ids of their settings,
        /// which the plugin's config trees give them) with their steps.</summary>
        static void SeedWorkflow(PortalStore store)
        {
            string contractProductId = PluginContractProductId.ToString();
            string import = "93000000-0000-4000-8000-000000000002", export = "93000000-0000-4000-8000-000000000003";
            store.Upload(ContractId, new[]
            {
                new Sync.OffSiteConfigTree { Id = contractProductId, ObjectName = PluginTypeName + ", galvotor.Plugins.Example", ContractId = ContractId.ToString(), ContractProductId = contractProductId, ProductId = PluginProductId.ToString() },
                new Sync.OffSiteConfigTree { Id = import, ObjectName = PluginImportActionTypeName + ", galvotor.Plugins.Example", PropertyName = "ImportAction", ParentId = contractProductId, ContractId = ContractId.ToString(), ContractProductId = contractProductId, ProductId = PluginProductId.ToString() },
                new Sync.OffSiteConfigTree { Id = export, ObjectName = PluginExportActionTypeName + ", galvotor.Plugins.Example", PropertyName = "ExportAction", ParentId = contractProductId, ContractId = ContractId.ToString(), ContractProductId = contractProductId, ProductId = PluginProductId.ToString() }
            });
            var steps = AutoExecuteTypesEnum.Import | AutoExecuteTypesEnum.Validate | AutoExecuteTypesEnum.Export;
            store.Upload(ContractId, new[] { new Sync.OffSiteWorkflow { Id = WorkflowId.ToString(), DisplayName = "Open items", Description = "Imports the open items and exports them", IsDefault = true, AutoExecuteTypes = (int)steps } });
            store.Upload(ContractId, new[]
            {
                new Sync.OffSiteWorkflowActionSubTaskProfile { Id = "94000000-0000-4000-8000-000000000002", WorkflowId = WorkflowId.ToString(), ConfigItemContainerId = import, ActionSubTaskId = PluginImportActionTypeName + ".Collect" },
                new Sync.OffSiteWorkflowActionSubTaskProfile { Id = "94000000-0000-4000-8000-000000000003", WorkflowId = WorkflowId.ToString(), ConfigItemContainerId = export, ActionSubTaskId = PluginExportActionTypeName + ".Transfer" }
            });
        }

        /// <summary>The version file of an installed product, as the updater compares it.</summary>
        static string VersionFile(ProductRecord product)
        {
            return "{\"Name\":\"" + product.Name + "\",\"AssemblyName\":\"" + product.AssemblyName + "\",\"Version\":" + ContractVersion + "}";
        }

        static BuildRecord Build(PortalStore store, string id, params FileHash[] files)
        {
            return new BuildRecord { Id = new Guid(id), Version = ContractVersion, Files = new List<FileHash>(files), ServerTimeStamp = store.Stamp() };
        }

        /// <summary>A file of a product build. It is handed out packed, as the updater reads it: a zip
        /// holding only the file; its hash is that of the content.</summary>
        public static FileHash File(PortalStore store, string id, string fileName, string relativeLocation, string content)
        {
            return File(store, id, fileName, relativeLocation, Encoding.UTF8.GetBytes(content));
        }

        public static FileHash File(PortalStore store, string id, string fileName, string relativeLocation, byte[] bytes)
        {
            var packed = new MemoryStream();
            Stream zip = ZipHandler.CreateZipOutputStream(packed, 3);
            ZipHandler.AddStreamToZipStream(zip, new MemoryStream(bytes), null, fileName);
            ZipHandler.FlushAndCloseZipStream(ref zip);
            store.WriteFile(new Guid(id), packed.ToArray());
            return new FileHash { Id = new Guid(id), FileName = fileName, RelativeLocation = relativeLocation, Hash = PortalStore.HashFile(bytes), HashType = "MD5" };
        }

        static void SeedThemes(PortalStore store)
        {
            Theme(store, DefaultThemeId, "Default", "71000000-0000-4000-8000-000000000001", BlueLogo, "#1F3A5F");
            Theme(store, ClientThemeId, "Demo client", "71000000-0000-4000-8000-000000000002", GreenLogo, "#008060");
        }

        static void Theme(PortalStore store, Guid themeId, string name, string logoId, string logo, string headerColor)
        {
            byte[] bytes = Convert.FromBase64String(logo);
            store.WriteFile(new Guid(logoId), bytes);
            store.State.ThemeFiles.Add(new ThemeFileRecord { Id = new Guid(logoId), ThemeId = themeId, FileName = "smalllogo.png", MimeType = "image/png", Hash = PortalStore.HashFile(bytes), ThemeFileType = Sync.ThemeFileTypeEnum.SmallLogo, ServerTimeStamp = store.Stamp() });
            string content = "{\"Name\":\"" + name + "\",\"HeaderBackColor\":\"" + headerColor + "\",\"FooterBackColor\":\"#F2F2F2\",\"ContentBackColor\":\"#FFFFFF\",\"ForeColor\":\"#202020\",\"ColorHeading1\":\"#FFFFFF\"}";
            store.State.Themes.Add(new ThemeRecord { Id = themeId, Name = name, Content = content, SmallLogoFileId = new Guid(logoId), ServerTimeStamp = store.Stamp() });
        }

        static void SeedTexts(PortalStore store)
        {
            const string proxyItems = "galvotor.Common.UI.Config.Editor.LanguageItems";
            Text(store, "de", proxyItems, "ProxySettingsUserName", "Benutzername");
            Text(store, "de", proxyItems, "ProxySettingsPassWord", "Passwort");
            Text(store, "de", proxyItems, "ProxySettingsHostAndPortDescription", null);
            Text(store, "en", proxyItems, "ProxySettingsUserName", "User name");
            Text(store, "en", proxyItems, "ProxySettingsPassWord", "Password");
        }

        /// <summary>A text; without one, a text the portal removed (sent as deleted).</summary>
        static void Text(PortalStore store, string languageCode, string className, string memberName, string text)
        {
            var item = new TranslationItem { MemberClassName = className, MemberName = memberName, IsDeleted = text == null };
            if (text != null)
            {
                item.MemberAttribute = new List<MemberAttribute> { new MemberAttribute { LanguageAttributeType = LanguageAttributeTypeEnum.LanguageItem, MemberText = text } };
            }
            store.State.Texts.Add(new TextRecord { LanguageCode = languageCode, Item = item, ServerTimeStamp = store.Stamp() });
        }
    }
}
