/*
 * Tests the settings lock of a selected account. The portal grants an unlock request for the
 * logged-on user, the lock is then taken again locally, and each change raises
 * SettingsLockChanged. A user id without a role in the account gets its request refused, and
 * settings stay locked.
 */
using System;
using System.IO;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.Accounts
{
    [Collection("Portal")]
    public class SettingsLockTests
    {
        readonly PortalFixture portal;

        public SettingsLockTests(PortalFixture portal)
        {
            this.portal = portal;
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        [Fact]
        public void ThePortalGrantsTheUnlockAndLockSettingsLocksAgain()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            IAccountService accountService = AccountServices.Get<IAccountService>();
            try
            {
                Assert.True(accountService.SelectAccount(AccountServices.AccountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
                int changes = 0;
                accountService.SettingsLockChanged += (sender, e) => changes++;
                Assert.False(accountService.AreSettingsUnLocked);
                // The portal store counts the unlock requests it has received; the count is taken
                // now because earlier tests share the portal.
                int requests = portal.Store.ReceivedFor("ISystemService.RequestSettingsUnlockForAccount").Length;

                Assert.Equal(SettingsUnlockRequestStateEnum.Granted, accountService.RequestSettingsUnlock(authentication));

                Assert.True(accountService.AreSettingsUnLocked);
                Assert.Equal(requests + 1, portal.Store.ReceivedFor("ISystemService.RequestSettingsUnlockForAccount").Length);
                accountService.LockSettings();
                Assert.False(accountService.AreSettingsUnLocked);
                // There is one event for the unlock and one for the lock.
                Assert.Equal(2, changes);

                // The portal refuses a user without a role in the account.
                authentication.UserId = Guid.NewGuid().ToString();
                // Changing UserId on the authentication service is enough for the next request to
                // be made for another user.
                Assert.Equal(SettingsUnlockRequestStateEnum.Locked, accountService.RequestSettingsUnlock(authentication));
                Assert.False(accountService.AreSettingsUnLocked);
            }
            finally
            {
                accountService.Dispose();
                Directory.Delete(accountPath, true);
            }
        }
    }
}
