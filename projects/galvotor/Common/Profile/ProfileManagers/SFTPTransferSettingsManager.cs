/*
 * Tests SFTP settings and can accept a server fingerprint. Two client paths are supported: a
 * PuTTY-based psftp client when UsePutty is set, and an SftpConnection client otherwise. Both
 * paths turn failures into exceptions, which the surrounding catch turns into one localized error
 * message. On the psftp path, entries in the client's error log count as failures even when the
 * call returned success. AcceptNewFingerprint works only on that path.
 */
using System;
using System.Text;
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
    public class SFTPTransferSettingsManager : ProfileManagerBase<SFTPTransferSettings>, IProfileTester
    {

        public SFTPTransferSettingsManager(IProfileObjectEditor editor, string contractProductId) : base(contractProductId, editor) { }

        public SFTPTransferSettingsManager(IProfileObjectEditor editor) : base(null, editor) { }

        public BaseLocalizableResultWrapper TestProfile(object profileObject)
        {
            var result = new BaseLocalizableResultWrapper();
            var profileSettings = JsonConverter.JsonCopy<SFTPTransferSettings>((SFTPTransferSettings)profileObject);

            try
            {
                // For psftp, success needs both a true TestConnection and an empty or null
                // errorLog.
                if (profileSettings.UsePutty)
                {
                    using (var psftp = new PsftpConnection(profileSettings))
                    {
                        var client = psftp.GetClient();
                        if (client.TestConnection())
                        {
                            // A connection that reports success but logged errors is still treated
                            // as failed. The log lines are joined into the exception text.
                            if (client.errorLog != null && client.errorLog.Count > 0)
                            {
                                var errorMessage = new StringBuilder();

                                foreach (string item in client.errorLog)
                                {
                                    errorMessage.AppendLine(item);
                                }
                                throw new Exception(string.Format("sFTP encountered an error message: {0} Please "
                                    + "review the SFTP Log for additional information.", errorMessage));
                            }
                        }
                        else
                        {
                            if (client.errorLog != null && client.errorLog.Count > 0)
                            {
                                var errorMessage = new StringBuilder();

                                foreach (var item in client.errorLog)
                                {
                                    errorMessage.AppendLine(item);
                                }
                                throw new Exception(string.Format("sFTP encountered an error message: {0} Please "
                                    + "review the SFTP Log for additional information.", errorMessage));
                            }
                            else
                            {
                                // A failed test with no log entries still throws, but with a
                                // generic message, so the user always gets an error.
                                throw new Exception("sFTP encountered an error message. Please review the SFTP Log "
                                    + "for additional information.");
                            }
                        }
                        // Reached only when no exception was thrown above.
                        result.AddInfoMessage((LanguageItems item) => item.SFTPConnectionTestOk);
                    }
                }
                else
                {
                    using (var sftp = new SftpConnection(profileSettings))
                    {
                        try
                        {
                            // This is undone in the finally block, so the check is restored even
                            // if Connect or ChangeDirectory throws.
                            ServicePointManagerHelper.DisableCertificateCheckIfNecessary(sftp);
                            using (var client = sftp.GetSftpClient())
                            {
                                client.Connect();
                                // Changing to the current directory makes a cheap request that
                                // needs a working session, so an authentication failure or refused
                                // session shows up here.
                                client.ChangeDirectory(".");
                                client.Disconnect();
                            }
                            result.AddInfoMessage((LanguageItems item) => item.SFTPConnectionTestOk);
                        }
                        finally
                        {
                            ServicePointManagerHelper.EnableCertificateCheckIfNecessary(sftp);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                result.AddErrorMessage(new LocalizedString(ex.Message));
            }


            return result;
        }

        /// <summary>
        /// Accept a new fingerprint
        /// </summary>
        /// <param name="profileObject">SFTP profile</param>
        public BaseLocalizableResultWrapper AcceptNewFingerprint(object profileObject)
        {
            // Asks the psftp client to fetch the server fingerprint. Log entries after the call
            // are turned into an error result.
            var result = new BaseLocalizableResultWrapper();
            var profileSettings = JsonConverter.JsonCopy<SFTPTransferSettings>((SFTPTransferSettings)profileObject);

            if (profileSettings.UsePutty)
            {
                try
                {
                    using (var psftp = new PsftpConnection(profileSettings))
                    {
                        var client = psftp.GetClient();
                        client.GetFingerprint();
                        // GetFingerprint's own return value is not checked; success is judged only
                        // by an empty or null errorLog.
                        if (client.errorLog != null && client.errorLog.Count > 0)
                        {
                            var errorMessage = new StringBuilder();

                            foreach (var item in client.errorLog)
                            {
                                errorMessage.AppendLine(item);
                            }

                            throw new Exception(string.Format("sFTP encountered an error message: {0} Please review the SFTP Log for additional information.", errorMessage));
                        }

                        result.AddInfoMessage((LanguageItems item) => item.FingerprintAdded);
                    }
                }
                catch (Exception ex)
                {
                    result.AddErrorMessage(new LocalizedString(ex.Message));
                }
            }
            else
            {
                // This exception is thrown outside any try block. A non-PuTTY profile therefore
                // makes the call throw to the caller instead of returning an error result.
                throw new NotImplementedException("Only Putty is supported for this operation.");
            }
            return result;
        }
    }
}
