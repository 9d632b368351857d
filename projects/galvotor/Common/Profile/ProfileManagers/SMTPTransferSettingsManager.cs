/*
 * Tests SMTP settings by sending a real mail built from the profile. If subject or body is empty,
 * translated test text fills it first. Any exception from sending becomes an error message
 * carrying the exception text.
 */
using System;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Base;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.Tools;
using galvotor.Library.Converters;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Wrappers;

namespace galvotor.Common.Profile.ProfileManagers
{
    public class SMTPTransferSettingsManager : ProfileManagerBase<SMTPTransferSettings>, IProfileTester
    {

        public SMTPTransferSettingsManager(IProfileObjectEditor editor, string contractProductId) : base(
            contractProductId, editor)
        { }

        public SMTPTransferSettingsManager(IProfileObjectEditor editor) : base(null, editor)
        { }


        public BaseLocalizableResultWrapper TestProfile(object profileObject)
        {
            var result = new BaseLocalizableResultWrapper();
            var profileSettings = JsonConverter.JsonCopy<SMTPTransferSettings>((SMTPTransferSettings)profileObject);

            // Both null and empty values are replaced. The strings passed to GetString are handed
            // over in case no translation text is available.
            if (string.IsNullOrEmpty(profileSettings.Subject))
            {
                profileSettings.Subject = LanguageManager.GetLanguageItemTranslation((LanguageItems item) => item.SMTPTransferSettingsManagerTestProfileSubject).GetString("Test Subject");
            }

            if (string.IsNullOrEmpty(profileSettings.Body))
            {
                profileSettings.Body = LanguageManager.GetLanguageItemTranslation((LanguageItems item) => item.SMTPTransferSettingsManagerTestProfileBody).GetString("Test Body");
            }

            try
            {
                // Success means Send returned without throwing; delivery to the recipient is not
                // checked.
                SmtpMailer.Send(profileSettings);

                result.AddInfoMessage((LanguageItems item) => item.SMTPTransferSettingsManagerTestProfileSuccessInfo);
            }
            catch (Exception ex)
            {
                // The raw exception message is wrapped, so SMTP server errors appear in the result
                // as they are.
                result.AddErrorMessage(new LocalizedString(ex.Message));
            }

            return result;
        }


    }
}
