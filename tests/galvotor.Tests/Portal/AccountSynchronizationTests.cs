/*
 * Checks the account calls of SynchronizationClient against the portal that PortalFixture runs
 * with its seeded data. The calls cover the account, its contract, users, roles, user contract
 * roles and companies, plus the error for an unknown account. Expected timestamps are read from
 * the fixture's store, so each value the client returns is compared with what the portal holds.
 */
using System;
using System.Linq;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.WCFClients;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Portal
{
    /// <summary>
    /// Every class in the "Portal" collection shares one PortalFixture, which xUnit passes to the
    /// constructor.
    /// </summary>
    [Collection("Portal")]
    public class AccountSynchronizationTests
    {
        readonly PortalFixture portal;

        public AccountSynchronizationTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        [Fact]
        public void TheSeededAccountWithItsContractsUsersRolesAndCompaniesIsFetched()
        {
            var client = new SynchronizationClient();
            string accountId = PortalSeed.AccountId.ToString();
            // The stored record supplies the timestamps the responses are compared with.
            AccountRecord held = portal.Store.State.Account(PortalSeed.AccountId);

            var accounts = client.GetAccountByAccountId(accountId, null);
            var account = Assert.Single(accounts.Result);
            Assert.Equal(accountId, account.Id);
            Assert.Equal("Demo account", account.Name);
            // There is only one account, so its own timestamp and the response's maximum timestamp
            // are the same value.
            Assert.Equal(held.Account.LastModifiedOn, account.ServerTimeStamp);
            Assert.Equal(held.Account.LastModifiedOn, accounts.ServerSideMaxTimeStamp);

            var contract = Assert.Single(client.GetContractsByAccountId(accountId, null).Result);
            Assert.Equal(PortalSeed.ContractId.ToString(), contract.Id);
            Assert.Equal("C-1001", contract.ContractNumber);
            Assert.Equal(PortalSeed.ContractVersion, contract.Version);
            Assert.Equal(PlatformEnum.Release, contract.Platform);

            var users = client.GetUsersByAccountId(accountId, null);
            // The users arrive in this order, and the index 0 used below relies on "demo" coming
            // first.
            Assert.Equal(new[] { "demo", "viewer" }, users.Result.Select(u => u.Name));
            // The program's login accepts the password against the hash the portal sent.
            var demo = new galvotor.OfflineAccount.Objects.AccountDatabaseUser { UserId = users.Result[0].Id, PasswordHash = users.Result[0].PasswordHash };
            Assert.True(demo.ComparePasswordHash("demo"));
            // ServerSideCount counts both seeded users.
            Assert.Equal(2, users.ServerSideCount);
            Assert.Equal(portal.Store.State.Users.Max(u => u.ServerTimeStamp), users.ServerSideMaxTimeStamp);

            Assert.Equal(new[] { "Administrator", "User" }, client.GetRoles(null).Result.Select(r => r.Name));

            // Single requires exactly one contract role for the demo user.
            var role = client.GetUserContractRolesByAccountId(accountId, null).Result.Single(r => r.UserId == PortalSeed.DemoUserId.ToString());
            Assert.Equal(PortalSeed.ContractId.ToString(), role.ContractId);
            Assert.Equal(PortalSeed.AdministratorRoleId.ToString(), role.RoleId);

            var companies = client.GetCompaniesByAccountId(accountId, null, null);
            var company = companies.Result.Single(c => c.Id == PortalSeed.OwnerCompanyId.ToString());
            Assert.Equal("Demo Ltd", company.DisplayName);
            Assert.Equal("NL000099998B57", company.VatIdentifier);
            // For companies, Extra1 carries the store's CompaniesResetOn value.
            Assert.Equal(held.CompaniesResetOn, companies.ServerSideMaxTimeStampExtra1);
        }

        [Fact]
        public void AnUnknownAccountRaisesThePortalsError()
        {
            var unknown = Guid.NewGuid().ToString();
            // Assert.Throws needs exactly Exception, not a subclass, so the portal's error reaches
            // the caller as a plain Exception with the portal's message.
            var error = Assert.Throws<Exception>(() => new SynchronizationClient().GetAccountByAccountId(unknown, null));
            Assert.Equal("Unknown account " + unknown, error.Message);
        }
    }
}
