using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Language;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.UI.Controls;
using System;

namespace galvotor.OffSite.UI.Helpers
{
    /// <summary>
    /// Helper class to request unlock of settings, or to get a translated message for specific states of that
    /// request.
    /// </summary>
    public static class SettingsUnlockHelper
    {
        /// <summary>
        /// Requests an unlock for the settings.
        /// </summary>
        public static string RequestSettingsUnlock(IContractService contractService, string languageCode)
        {
            return GetMessageForSettingsUnlockRequestState(contractService.RequestSettingsUnlock(), languageCode);
        }

        /// <summary>
        /// Based on the response of <see cref="ISettingsLockService"/>, returns a human-readable message (often an alert).
        /// </summary>
        /// <param name="state">Response from <see cref="ISettingsLockService"/>.</param>
        /// <param name="languageCode">Language to return message in.</param>
        /// <returns>Human-Readable message (often an alert).</returns>
        public static string GetMessageForSettingsUnlockRequestState(SettingsUnlockRequestStateEnum state, string languageCode)
        {
            // An empty default is never returned, because every enum value either assigns a
            // message or throws.
            string toReturn = String.Empty;
            switch(state)
            {
                case SettingsUnlockRequestStateEnum.SettingsNotSentAndLocked:
                    toReturn = LanguageManager.GetTranslatedItem<Controls.LanguageItems>(li => li.SupportFormSettingsNotSentAndLocked, languageCode);
                    break;
                case SettingsUnlockRequestStateEnum.SettingsNotSentAndUnLocked:
                    toReturn = LanguageManager.GetTranslatedItem<Controls.LanguageItems>(li => li.SupportFormSettingsNotSentAndUnLocked, languageCode);
                    break;
                case SettingsUnlockRequestStateEnum.SettingsSentAndLocked:
                    toReturn = LanguageManager.GetTranslatedItem<Controls.LanguageItems>(li => li.SupportFormSettingsSentAndLocked, languageCode);
                    break;
                case SettingsUnlockRequestStateEnum.SettingsSentAndUnLocked:
                    toReturn = LanguageManager.GetTranslatedItem<Controls.LanguageItems>(li => li.SupportFormSettingsSentAndUnLocked, languageCode);
                    break;
                default:
                    // Unlisted enum values fail loudly instead of yielding an empty message.
                    throw new Exception("Invalid Program State: SettingsUnlockRequestState " + state.ToString());
            }
            return toReturn;
        }

        /// <summary>
        /// Locks all settings immediatley, and returns a human-Readable text (mostly an alert) afterwards.
        /// </summary>
        /// <param name="contractService"><see cref="IContractService"/> to interact with to lock the settings.</param>
        /// <param name="selectedLanguage">Language to show message of.</param>
        /// <returns>Human-Readable text (mostly an alert).</returns>
        public static string LockSettings(IContractService contractService, string selectedLanguage)
        {
            // A null service locks nothing, and the null result makes the caller show no message.
            if(contractService != null)
            {
                contractService.LockSettings();
                return LanguageManager.GetTranslatedItem<Controls.LanguageItems>(li => li.SupportFormSettingsLockedSuccesfully, selectedLanguage);
            }
            return null;
        }

    }
}
