/*
 * Tests FTP and FTPS settings by opening a connection and listing the root directory. Certificate
 * checking is turned off before the request and always turned back on afterwards. A response
 * without an exception counts as success. The success message depends on whether SSL is enabled.
 * Any exception text is returned as an error message.
 */
using System;
using System.Net;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Base;
using galvotor.Common.Profile.Helpers;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.Tools;
using galvotor.Library.Converters;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Wrappers;

namespace galvotor.Common.Profile.ProfileManagers
{
    public class FTPTransferSettingsManager : ProfileManagerBase<FTPTransferSettings>, IProfileTester
    {

        public FTPTransferSettingsManager(IProfileObjectEditor editor, string contractProductId) : base(contractProductId, editor) { }

        public FTPTransferSettingsManager(IProfileObjectEditor editor) : base(null, editor) { }

        public BaseLocalizableResultWrapper TestProfile(object profileObject)
        {
            var result = new BaseLocalizableResultWrapper();
            var profileSettings = JsonConverter.JsonCopy<FTPTransferSettings>((FTPTransferSettings)profileObject);

            try
            {
                using (var ftp = new FtpConnection(profileSettings))
                {
                    try
                    {
                        // Disabling and re-enabling must come as a pair. The finally block
                        // restores the check even when GetResponse throws.
                        ServicePointManagerHelper.DisableCertificateCheckIfNecessary(ftp);

                        // An empty path targets the connection's base location; only reaching it
                        // matters, so the response is not read.
                        var request = ftp.GetFTPWebRequest(string.Empty);
                        request.Method = WebRequestMethods.Ftp.ListDirectory;

                        request.GetResponse();
                    }
                    finally
                    {
                        ServicePointManagerHelper.EnableCertificateCheckIfNecessary(ftp);
                    }
                }

                if (profileSettings.EnableSSL)
                {
                    result.AddInfoMessage((LanguageItems item) => item.FTPSConnectionTestOk);
                }
                else
                {
                    result.AddInfoMessage((LanguageItems item) => item.FTPConnectionTestOk);
                }
            }
            catch (Exception ex)
            {
                // Exception text is wrapped as-is, so failures from the FTP library reach the user
                // unlocalized.
                result.AddErrorMessage(new LocalizedString(ex.Message));
            }
            

            return result;
        }
    }
}
