using System;

namespace galvotor.OffSite.UI.Controls
{
    /// <summary>
    /// Event arguments describing if <see cref="UnlockSettingsButton"/>.
    /// contains information about settings unlock.
    /// </summary>
    public class UnlockSettingsEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor, so the value never changes after the event is created.
        /// </summary>
        private bool _areSettingsUnLocked;

        /// <summary>
        /// Constructor of UnlockSettingsEventArgs
        /// </summary>
        /// <param name="areSettingsUnLocked">Indicated if settings are unlocked <c>(true)</c> or locked <c>(false)</c>.</param>
        public UnlockSettingsEventArgs(bool areSettingsUnLocked)
        {
            this._areSettingsUnLocked = areSettingsUnLocked;
        }

        /// <summary>
        /// Indicates if settings are unlocked <c>(true)</c> or locked <c>(false)</c>.
        /// </summary>
        public bool AreSettingsUnLocked => this._areSettingsUnLocked;
    }
}
