using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.Objects.CollectorConfiguration;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Common.WCFClients;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// Settings with a container inside a container, for checking that GetProductSettings stores
    /// and restores a value two levels down.
    /// </summary>
    public class NestedSettings : OffSiteSettings
    {
        public OuterSettings Outer { get; set; } = new OuterSettings();
    }

    public class OuterSettings : BaseConfigItemContainer
    {
        public InnerSettings Inner { get; set; } = new InnerSettings();
    }

    public class InnerSettings : BaseConfigItemContainer
    {
        public ConfigItemBase<string> Text { get; set; } = new ConfigItemBase<string> { Type = ConfigItemTypeEnum.String };
    }

    [Collection("Portal")]
    public class ContractServiceTests
    {
        readonly PortalFixture portal;

        public ContractServiceTests(PortalFixture portal)
        {
            this.portal = portal;
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        [Fact]
        public void InitializeOpensTheContractDatabaseCreatesTheSessionAndSynchronizesTheSettings()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                var session = contract.ContractService.ContractDatabase.Session();

                // The session of this user is stored in the contract database.
                OffSiteSession offSiteSession = contract.ContractService.CurrentSession;
                Assert.NotNull(offSiteSession);
                // The current session's Id has to appear among the stored session rows, not only
                // on the service object.
                Assert.Contains(session.GetTable<OffSiteSession>().ToList(), s => s.Id == offSiteSession.Id);

                // The settings came from the portal stand-in: its licence rows, all refused.
                var licences = session.GetTable<OffSiteContractProductItem>().ToList();
                Assert.NotEmpty(licences);
                Assert.All(licences, l => Assert.False(l.IsEnabled));
                Assert.Contains(licences, l => l.TypeName == PortalSeed.PluginTypeName);

                // The tables come from the entity classes, and the new database starts at the
                // version after the last upgrade step.
                Assert.Equal(73, session.GetTable<OffSiteDBVersion>().Single(v => v.Id == "OffSite").Version);

                // A changed setting that is saved reads back changed.
                var settings = new OffSiteSettings();
                contract.ContractService.GetProductSettings(ref settings);
                // Saved through PluginSettingsManager and read into a fresh instance, so 77 can
                // only come from the store.
                settings.MaximumAmountOfSimilarMessages.Value = 77;
                contract.ContractService.PluginSettingsManager.Save(settings);
                var saved = new OffSiteSettings();
                contract.ContractService.GetProductSettings(ref saved);
                Assert.Equal(77, saved.MaximumAmountOfSimilarMessages.Value);

                // A value in a container inside a container reads back as stored.
                var stored = new NestedSettings();
                stored.Outer.Inner.Text.Value = "stored";
                // The first call runs with "stored" already set, and a fresh instance then reads
                // "stored" back, so a value held by the passed object ends up in the store.
                contract.ContractService.GetProductSettings(ref stored);
                var read = new NestedSettings();
                contract.ContractService.GetProductSettings(ref read);
                Assert.Equal("stored", read.Outer.Inner.Text.Value);
                var withoutInner = new NestedSettings();
                // With Inner set to null the call still yields the stored text, so it fills in a
                // missing nested container; the ?. turns a container left null into a failed
                // equality instead of a NullReferenceException.
                withoutInner.Outer.Inner = null;
                contract.ContractService.GetProductSettings(ref withoutInner);
                Assert.Equal("stored", withoutInner.Outer.Inner?.Text.Value);
            }
        }

        [Fact]
        public void TheLockFileOfTheSessionIsFoundByTheLockFilePattern()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                // Lock file names start with the prefix and end with the extension, so this
                // pattern finds each of them in the contract database folder; the one for this
                // session contains its Id.
                string pattern = galvotor.OffSite.ServiceLayer.Helpers.SessionHelper._LockFilePrefix + "*" + galvotor.OffSite.ServiceLayer.Helpers.SessionHelper._LockFileExtension;
                FileInfo[] lockFiles = new DirectoryInfo(contract.AccountService.GetContractDatabasePath()).GetFiles(pattern);
                Assert.Contains(lockFiles, f => f.Name.Contains(contract.ContractService.CurrentSession.Id));
            }
        }

        [Fact]
        public void AContractOpenedAgainReadsItsKeyFromTheFileWrittenAtTheFirstOpening()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                // The key was created through the fixture's KeySelector at the first opening.
                string key = contract.ContractService.GetPrivateKey();
                Assert.False(string.IsNullOrEmpty(key));
                // Closing releases the session and its lock file.
                contract.ContractService.Dispose();

                // NoKeyDialog throws on any call, so the reopening passes only if the key is taken
                // from the file without asking.
                IContractService again = contract.OpenAgain(new NoKeyDialog());
                try
                {
                    Assert.Equal(key, again.GetPrivateKey());
                    // Reopening leaves rows in the session table of the contract database.
                    Assert.NotEqual(contract.ContractService.ContractDatabase.Session().GetTable<OffSiteSession>().Count(), 0);
                }
                finally
                {
                    again.Dispose();
                }
            }
        }

        /// <summary>A key dialog that must not be shown.</summary>
        sealed class NoKeyDialog : IContractKeySelector
        {
            /// <summary>
            /// No key is ever chosen in this dialog, so NewKey stays null.
            /// </summary>
            public string NewKey
            {
                get { return null; }
            }

            public DialogResult GetPrivateKey(string currentKeyHash, Func<string, string> hashMethod, bool immediatelyCreateNew = false, string currentKey = null)
            {
                throw new InvalidOperationException("The key dialog was shown although the key file matches the contract.");
            }

            public string CreateNewKey()
            {
                throw new InvalidOperationException("No new key is expected.");
            }
        }
    }
}
