using System;
using System.Linq;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.WCFClients;
using Xunit;

namespace galvotor.Tests.Portal
{
    [Collection("Portal")]
    public class AccountSynchronizationTests
    {
        public AccountSynchronizationTests(PortalFixture portal)
        {
        }

        [Fact]
        public void TheSeededAccountWithItsContractsUsersRolesAndCompaniesIsFetched()
        {
            var client = new SynchronizationClient();
            string accountId = PortalData.AccountId.ToString();

            var accounts = client.GetAccountByAccountId(accountId, null);
            var account = Assert.Single(accounts.Result);
            Assert.Equal(accountId, account.Id);
            Assert.Equal("Test account", account.Name);
            Assert.Equal(PortalData.Account.LastModifiedOn, account.ServerTimeStamp);
            Assert.Equal(PortalData.Account.LastModifiedOn, accounts.ServerSideMaxTimeStamp);

            var contract = Assert.Single(client.GetContractsByAccountId(accountId, null).Result);
            Assert.Equal(PortalData.ContractId.ToString(), contract.Id);
            Assert.Equal("C-1001", contract.ContractNumber);
            Assert.Equal(7, contract.Version);
            Assert.Equal(PlatformEnum.Release, contract.Platform);

            var users = client.GetUsersByAccountId(accountId, null);
            Assert.Equal(new[] { "alice", "bob" }, users.Result.Select(u => u.Name));
            Assert.Equal("hash-of-alice", users.Result[0].PasswordHash);
            Assert.Equal(2, users.ServerSideCount);
            Assert.Equal(PortalData.Users[1].ServerTimeStamp, users.ServerSideMaxTimeStamp);

            Assert.Equal("Administrator", Assert.Single(client.GetRoles(null).Result).Name);

            var role = Assert.Single(client.GetUserContractRolesByAccountId(accountId, null).Result);
            Assert.Equal(PortalData.Users[0].Id.ToString(), role.UserId);
            Assert.Equal(PortalData.ContractId.ToString(), role.ContractId);
            Assert.Equal(PortalData.RoleId.ToString(), role.RoleId);

            var companies = client.GetCompaniesByAccountId(accountId, null, null);
            var company = Assert.Single(companies.Result);
            Assert.Equal("Acme Ltd", company.DisplayName);
            Assert.Equal("NL000099998B57", company.VatIdentifier);
            Assert.Equal(PortalData.CompaniesExtraTimeStamp, companies.ServerSideMaxTimeStampExtra1);
        }

        [Fact]
        public void AnUnknownAccountRaisesThePortalsError()
        {
            var unknown = Guid.NewGuid().ToString();
            var error = Assert.Throws<Exception>(() => new SynchronizationClient().GetAccountByAccountId(unknown, null));
            Assert.Equal("Unknown account " + unknown, error.Message);
        }
    }
}
