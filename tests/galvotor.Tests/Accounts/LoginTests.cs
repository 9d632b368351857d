/*
 * Covers logging on against the portal. The seeded demo user logs on online and is kept in the
 * local user configuration together with its account. A wrong password leaves nobody logged on. A
 * user kept from an earlier online logon can still log on offline while the portal is stopped. The
 * offline test stops and restarts the shared portal, so it restores it in a finally block and
 * checks that it answers again.
 */
using System.Linq;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library.WcfClientManager;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Accounts
{
    [Collection("Portal")]
    public class LoginTests
    {
        readonly PortalFixture portal;

        public LoginTests(PortalFixture portal)
        {
            this.portal = portal;
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        [Fact]
        public void TheSeededUserLogsOnOnlineAndIsKeptWithTheAccountOnThisMachine()
        {
            IAuthenticationService authentication = AccountServices.Get<IAuthenticationService>();
            Assert.IsType<AuthenticationService>(authentication);

            // These are the seeded demo credentials; after this logon the user's configuration
            // read back below holds the user and its account.
            LoginResultEventArgs result = authentication.Login("demo", "demo", true, true);

            Assert.Equal(LoginResultEnum.Successful, result.Result);
            Assert.Equal(PortalSeed.DemoUserId.ToString(), result.User.UserId);
            Assert.Equal("demo", result.User.UserName);
            Assert.Equal(LoggedOnStatusEnum.LoggedOnOnline, authentication.LoggedOnStatus);
            Assert.Equal(PortalSeed.DemoUserId.ToString(), authentication.UserId);
            var userConfig = UserConfigFileManager.GetUserConfigById(authentication.UserId);
            Assert.Equal("demo", userConfig.UserName);
            // The account is matched by both the seeded account id and its name, so both must have
            // come from the portal.
            Assert.Contains(userConfig.Accounts, a => a.AccountId == PortalSeed.AccountId.ToString() && a.Name == "Demo account");
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            IAuthenticationService authentication = AccountServices.Get<IAuthenticationService>();

            LoginResultEventArgs result = authentication.Login("demo", "not the password", true, true);

            Assert.Equal(LoginResultEnum.Failed, result.Result);
            // A refused logon carries no user and leaves the service without a user id.
            Assert.Null(result.User);
            Assert.Equal(LoggedOnStatusEnum.NotLoggedOn, authentication.LoggedOnStatus);
            Assert.Null(authentication.UserId);
        }

        [Fact]
        public void TheKeptUserLogsOnOfflineWhileThePortalIsDown()
        {
            // Logging the viewer on online first keeps that user on this machine, which the
            // offline logon below depends on.
            Assert.Equal(LoginResultEnum.Successful, AccountServices.Get<IAuthenticationService>().Login("viewer", "viewer", true, true).Result);
            string folder = portal.Store.Folder.FullName;
            // Stopping the portal and then clearing the cached proxies makes the next calls find
            // the portal down instead of reusing an earlier channel.
            portal.Portal.Stop();
            ProxyManager.ClearCache();
            try
            {
                // The program probes the portal when it starts.
                Assert.False(new SystemClient().IsServiceOnline(true));
                IAuthenticationService authentication = AccountServices.Get<IAuthenticationService>();

                // With the portal down, a wrong password is still refused, so the offline check
                // compares against what was kept locally.
                Assert.Equal(LoginResultEnum.Failed, authentication.Login("viewer", "demo", false, true).Result);
                LoginResultEventArgs result = authentication.Login("viewer", "viewer", false, true);

                Assert.Equal(LoginResultEnum.Successful, result.Result);
                Assert.Equal(PortalSeed.ViewerUserId.ToString(), result.User.UserId);
                Assert.Equal(LoggedOnStatusEnum.LoggedOnOffline, authentication.LoggedOnStatus);
                // The kept offline hash is the same password hash that the portal store holds for
                // the viewer.
                Assert.Equal(portal.Store.State.Users.Single(u => u.Name == "viewer").PasswordHash, authentication.OfflinePasswordHash);
            }
            finally
            {
                // The portal is restarted on the same port with the same store folder, so later
                // tests in the collection see the same portal and data.
                portal.Portal.Start(int.Parse(portal.Port), folder);
                ProxyManager.ClearCache();
                Assert.True(new SystemClient().IsServiceOnline(true));
            }
        }
    }
}
