/*
 * Checks that selecting the seeded account creates the account database in a new temporary folder,
 * after logging on and pointing the account at that folder. It also checks that selection opens an
 * active session and that the portal's database id is stored in the user's configuration. The test
 * then checks the database id in both directions and that the synchronized contracts include
 * exactly one active one, the seeded contract. The finally block disposes the service and deletes
 * the temporary folder.
 */
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Accounts
{
    [Collection("Portal")]
    public class AccountSelectionTests
    {
        readonly PortalFixture portal;

        public AccountSelectionTests(PortalFixture portal)
        {
            this.portal = portal;
            // xUnit builds a new instance for each test, so every test first confirms that the
            // portal answers before it runs.
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        [Fact]
        public void SelectingTheAccountCreatesItsDatabaseSynchronizesItAndListsTheActiveContracts()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            IAccountService accountService = AccountServices.Get<IAccountService>();
            Assert.IsType<AccountService>(accountService);
            string accountId = AccountServices.AccountId;
            try
            {
                // The folder is new and the configured database id was cleared, so before
                // selection the path is not yet a valid account path.
                Assert.False(accountService.IsValidAccountPath(accountId, accountPath));

                Assert.True(accountService.SelectAccount(accountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));

                // Selection writes the database file into the account path, named Account_<account
                // id>.accountdatabase.
                Assert.True(File.Exists(Path.Combine(accountPath, "Account_" + accountId + ".accountdatabase")));
                Assert.True(accountService.IsValidAccountPath(accountId, accountPath));
                Assert.Equal("Demo account", accountService.GetCurrentAccount().Name);
                Assert.True(accountService.CurrentSession.IsActive);
                // The database's id is registered with the portal and kept in the user's configuration.
                string databaseId = UserConfigFileManager.GetUserConfigById(authentication.UserId).Accounts.Single(a => a.AccountId == accountId).DatabaseId;
                // Both sides must agree: the id kept locally equals the database id that the
                // portal's store holds for the seeded account.
                Assert.Equal(portal.Store.State.Account(PortalSeed.AccountId).DatabaseId.ToString(), databaseId);
                Assert.True(accountService.IsValidDatabaseId(databaseId, accountId, accountPath, authentication));
                // A random id that matches nothing is rejected.
                Assert.False(accountService.IsValidDatabaseId(System.Guid.NewGuid().ToString(), accountId, accountPath, authentication));

                // Each contract in the offline account config is loaded by its id, and only the
                // active ones are kept; the seed yields exactly one.
                var contracts = accountService.GetOfflineAccountConfigByUserId(authentication.UserId).Contracts
                    .Select(c => accountService.GetOfflineContractConfigByContractId(c.Id))
                    .Where(c => c.Contract.Status == ContractStatusEnum.Active)
                    .ToList();
                var contract = Assert.Single(contracts);
                Assert.Equal(PortalSeed.ContractId.ToString(), contract.Contract.Id);
                Assert.Equal("C-1001", contract.Contract.ContractNumber);
                Assert.True(authentication.ValidateLoggedInUserInAccountDatabase(accountService, accountId));
            }
            finally
            {
                accountService.Dispose();
                // The service is disposed before the folder holding its database is deleted.
                Directory.Delete(accountPath, true);
            }
        }
    }
}
