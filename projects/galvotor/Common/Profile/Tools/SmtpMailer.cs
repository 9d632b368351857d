using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;

using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.Helpers;
using galvotor.Library.Wrappers;

namespace galvotor.Common.Profile.Tools
{
  /// <summary>
  /// Sends mails using a SMTP server
  /// </summary>
  public class SmtpMailer
  {
    /// <summary>
    /// Sends a mail with the given settings.
    /// </summary>
    /// <param name="smtpSettings">The settings that are used to connect to the SMTP server and send the mail.</param>
    public static void Send(SMTPTransferSettings smtpSettings)
    {
      try
      {
        ServicePointManagerHelper.DisableCertificateCheckIfNecessary(smtpSettings);

        using (SmtpClient client = CreateSmtpClient(smtpSettings))
        {
          using (MailMessage message = CreateMailMessage(smtpSettings))
          {
            client.Send(message);
          }
        }
      }
      finally
      {
        ServicePointManagerHelper.EnableCertificateCheckIfNecessary(smtpSettings);
      }
    }

    /// <summary>
    /// Sends a mail with the given settings.
    /// </summary>
    /// <param name="smtpSettings">The settings that are used to connect to the SMTP server and send the mail.</param>
    /// <param name="attachments">The attachments to send together with the mail.</param>
    public static void Send(SMTPTransferSettings smtpSettings, IEnumerable<Attachment> attachments)
    {
      try
      {
        using (SmtpClient client = CreateSmtpClient(smtpSettings))
        {
          using (MailMessage message = CreateMailMessage(smtpSettings))
          {
            ServicePointManagerHelper.DisableCertificateCheckIfNecessary(smtpSettings);
            foreach (Attachment attachment in attachments)
            {
              message.Attachments.Add(attachment);
            }
            client.Send(message);
          }
        }
      }
      finally
      {
        ServicePointManagerHelper.EnableCertificateCheckIfNecessary(smtpSettings);
      }
    }

    /// <summary>
    /// Sends a mail with the given settings.
    /// </summary>
    /// <param name="sourceAndDestinationFiles">List of source and destination files - each tuple contains of source as Item1 and destination as Item2</param>
    /// <param name="smtpSettings">The settings that are used to connect to the SMTP server and send the mail.</param>
    public static void Send(List<Tuple<string, string>> sourceAndDestinationFiles, SMTPTransferSettings smtpSettings)
    {
      try
      {
        ServicePointManagerHelper.DisableCertificateCheckIfNecessary(smtpSettings);

        using (SmtpClient client = CreateSmtpClient(smtpSettings))
        {
          using (MailMessage message = CreateMailMessage(smtpSettings))
          {
            foreach(Tuple<string, string> sourceAndDestination in sourceAndDestinationFiles)
            {
              Attachment attachment = new Attachment(new FileStream(sourceAndDestination.Item1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), sourceAndDestination.Item2, "text/plain");
              message.Attachments.Add(attachment);
            }
            client.Send(message);
          }
        }
      }
      finally
      {
        ServicePointManagerHelper.EnableCertificateCheckIfNecessary(smtpSettings);
      }
    }

    /// <summary>
    /// Creates a new <see cref="MailMessage"/> to send.
    /// </summary>
    /// <param name="smtpSettings">The settings that are used to send the mail.</param>
    /// <returns>A new <see cref="MailMessage"/> with the desired behavior.</returns>
    private static MailMessage CreateMailMessage(SMTPTransferSettings smtpSettings)
    {
      MailMessage message = new MailMessage();
      message.Priority = smtpSettings.Priority;

      if (!string.IsNullOrEmpty(smtpSettings.MailFrom.Address))
        message.From = new MailAddress(smtpSettings.MailFrom.Address, smtpSettings.MailFrom.DisplayName);
      else
        message.From = new MailAddress(smtpSettings.UserName, smtpSettings.MailFrom.DisplayName);

      smtpSettings.MailReplyToList.ForEach(r => message.ReplyToList.Add(new MailAddress(r.Address, r.DisplayName)));
      smtpSettings.MailToList.ForEach(r => message.To.Add(new MailAddress(r.Address, r.DisplayName)));
      smtpSettings.MailCCList.ForEach(r => message.CC.Add(new MailAddress(r.Address, r.DisplayName)));
      smtpSettings.MailBccList.ForEach(r => message.Bcc.Add(new MailAddress(r.Address, r.DisplayName)));

      message.Subject = smtpSettings.Subject;
      message.Body = smtpSettings.Body;
      message.IsBodyHtml = smtpSettings.IsBodyHtml;

      return message;
    }

    /// <summary>
    /// Creates a new <see cref="SmtpClient"/> to send mails.
    /// </summary>
    /// <param name="smtpSettings">The settings that are used to connect to the SMTP server and send the mail.</param>
    /// <returns>A new <see cref="SmtpClient"/> with the desired behavior.</returns>
    private static SmtpClient CreateSmtpClient(SMTPTransferSettings smtpSettings)
    {
      int timeout = (int)smtpSettings.Timeout.TotalMilliseconds;

      SmtpClient client = new SmtpClient();
      client.Host = smtpSettings.HostName;
      client.Port = smtpSettings.PortNumber;
      client.EnableSsl = smtpSettings.EnableSSL;
      client.Timeout = timeout;
      client.DeliveryMethod = SmtpDeliveryMethod.Network;
      client.UseDefaultCredentials = false;

      string password = smtpSettings.UserPassword?.GetDecryptedString();

      if ((smtpSettings.UserName != null) && (smtpSettings.UserName.Length > 0) && (password != null) && (password.Length > 0))
        client.Credentials = new NetworkCredential(smtpSettings.UserName, password);

      return client;
    }

  }
}
