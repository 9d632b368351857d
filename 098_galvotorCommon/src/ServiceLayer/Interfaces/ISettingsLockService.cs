using galvotor.Common.Objects.IoC;
using System;

namespace galvotor.Common.ServiceLayer.Interfaces
{
    /// <summary>
    /// Each member combines two facts: whether the request was sent, and whether settings ended up
    /// unlocked. Callers must look at both parts, because a sent request can still leave settings
    /// locked.
    /// </summary>
    public enum SettingsUnlockRequestStateEnum
    {
        SentAndUnlocked,
        SentAndLocked,
        NotSentAndUnlocked,
        NotSentAndLocked,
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
