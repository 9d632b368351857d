using galvotor.Common.Objects.IoC;
using System;

namespace galvotor.Common.ServiceLayer.Interfaces
{
    /// <summary>
    /// Each Settings* member combines two facts: whether the request was sent, and whether settings
    /// ended up unlocked. Callers must look at both parts, because a sent request can still leave
    /// settings locked.
    /// </summary>
    public enum SettingsUnlockRequestStateEnum
    {
        SettingsSentAndUnLocked,
        SettingsSentAndLocked,
        SettingsNotSentAndUnLocked,
        SettingsNotSentAndLocked,
        /// <summary>
        /// Results of an unlock request of the account service: refused or failed (Locked),
        /// granted by the service (Granted), granted locally for 30 minutes (GrantedLocally), or the
        /// service was not reachable (OffLine).
        /// </summary>
        Locked,
        Granted,
        GrantedLocally,
        OffLine,
        /// <summary>
        /// Results of an unlock request of the contract service: refused or failed (NotAllowed),
        /// granted by the service (UnLocked), granted locally for 30 minutes (Requested), or the
        /// service was not reachable (TimeNotAvailable).
        /// </summary>
        NotAllowed,
        UnLocked,
        Requested,
        TimeNotAvailable,
    }

    public interface ISettingsLockService
    {
        /// <summary>
        /// Raised when the lock state changes, so listeners should re-read AreSettingsUnLocked.
        /// </summary>
        event EventHandler SettingsLockChanged;

        /// <summary>
        /// The result says both whether the request was sent and the resulting lock state.
        /// </summary>
        SettingsUnlockRequestStateEnum RequestSettingsUnlock();

        /// <summary>
        /// Has no return value, so any change in state is seen only through SettingsLockChanged or
        /// AreSettingsUnLocked.
        /// </summary>
        void LockSettings();

        /// <summary>
        /// Read-only here; it changes only through the request and lock methods of an
        /// implementation.
        /// </summary>
        bool AreSettingsUnLocked { get; }
    }

}
