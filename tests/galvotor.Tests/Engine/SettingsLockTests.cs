/*
 * Drives the opened contract's settings lock through the portal: RequestSettingsUnlock returns a
 * request state and, when it is UnLocked, sets AreSettingsUnLocked, and LockSettings clears it
 * again. The portal store's record of received calls is counted before and after each step, so
 * each step is shown to send exactly one request.
 */
using System;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// The settings of the opened contract are unlocked and locked again through the portal
    /// stand-in, which grants the unlock to users with a role on the contract.
    /// </summary>
    [Collection("Portal")]
    public class ContractSettingsLockTests
    {
        readonly PortalFixture portal;

        public ContractSettingsLockTests(PortalFixture portal)
        {
            this.portal = portal;
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        [Fact]
        public void ThePortalUnlocksTheContractsSettingsAndLockSettingsLocksThemAgain()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                int changes = 0;
                contract.ContractService.SettingsLockChanged += (sender, e) => changes++;
                Assert.False(contract.ContractService.AreSettingsUnLocked);
                // Counts are taken first because the store belongs to the shared "Portal"
                // collection fixture and already holds calls from other tests.
                int unlocks = portal.Store.ReceivedFor("ISynchronizationService.RequestSettingsUnlockForContract").Length;
                int locks = portal.Store.ReceivedFor("ISynchronizationService.LockContract").Length;

                Assert.Equal(SettingsUnlockRequestStateEnum.UnLocked, contract.ContractService.RequestSettingsUnlock());
                Assert.True(contract.ContractService.AreSettingsUnLocked);
                Assert.Equal(unlocks + 1, portal.Store.ReceivedFor("ISynchronizationService.RequestSettingsUnlockForContract").Length);

                contract.ContractService.LockSettings();
                Assert.False(contract.ContractService.AreSettingsUnLocked);
                Assert.Equal(locks + 1, portal.Store.ReceivedFor("ISynchronizationService.LockContract").Length);
                // One SettingsLockChanged event for the unlock and one for the lock.
                Assert.Equal(2, changes);
            }
        }

        [Fact]
        public void ThePortalRefusesTheUnlockToAUserWithoutARoleOnTheContract()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                // A new GUID as user id has no role on the contract, so the portal answers
                // NotAllowed and the settings stay locked.
                contract.ContractService.LoggedInUser.UserId = Guid.NewGuid().ToString();

                Assert.Equal(SettingsUnlockRequestStateEnum.NotAllowed, contract.ContractService.RequestSettingsUnlock());
                Assert.False(contract.ContractService.AreSettingsUnLocked);
            }
        }
    }
}
