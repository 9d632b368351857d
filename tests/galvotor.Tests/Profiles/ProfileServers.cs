/*
 * Builds the transfer settings the profile tests use. FTP and SFTP settings take host:port from
 * environment variables, with fixed fallbacks and fixed credentials, and SMTP settings point at an
 * SmtpSink. Helpers read an uploaded file back over FTP or SFTP. Ftp and Sftp first make sure some
 * contract key is available, since the password is wrapped in a ContractEncryptedString. SmtpSink
 * accepts connections on a background thread and keeps the data lines of each message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.PropertyTypes;
using galvotor.Library.Encryption;

namespace galvotor.Tests.Profiles
{
    /// <summary>
    /// The transfer servers of the profile tests: FTP and SFTP as .ci/services.sh starts them
    /// (GALVOTOR_FTP, GALVOTOR_SFTP as host:port, user galvotorftp), and an SMTP sink in the test.
    /// </summary>
    static class ProfileServers
    {
        public const string User = "galvotorftp";
        public const string Password = "galvotor";

        static string[] Address(string variable, string fallback)
        {
            // Splits "host:port" into host and port. A value without a colon gives a single
            // element, and the port lookup in Ftp or Sftp then throws.
            return (Environment.GetEnvironmentVariable(variable) ?? fallback).Split(':');
        }

        /// <summary>Passwords of profiles are encrypted with the key of the open contract (one
        /// that an earlier test opened and closed gives none).</summary>
        public static void UseContractKey()
        {
            // The null-conditional call treats a missing provider like one that returns null or
            // empty, and a fixed key is installed only in that case. A key that is already
            // provided is kept.
            if (string.IsNullOrEmpty(ContractEncryptedString.ContractKeyProvider?.Invoke()))
            {
                ContractEncryptedString.ContractKeyProvider = () => "profile tests contract key";
            }
        }

        public static FTPTransferSettings Ftp(string password = Password)
        {
            UseContractKey();
            var address = Address("GALVOTOR_FTP", "127.0.0.1:2121");
            // The password can be replaced per call while the user name stays fixed, and each
            // transfer is bounded by a 20-second timeout.
            return new FTPTransferSettings { HostName = address[0], PortNumber = int.Parse(address[1]), UserName = User, UserPassword = new ContractEncryptedString(password), Timeout = TimeSpan.FromSeconds(20) };
        }

        public static SFTPTransferSettings Sftp()
        {
            UseContractKey();
            var address = Address("GALVOTOR_SFTP", "127.0.0.1:2222");
            return new SFTPTransferSettings { HostName = address[0], PortNumber = int.Parse(address[1]), UserName = User, UserPassword = new ContractEncryptedString(Password), Timeout = TimeSpan.FromSeconds(20) };
        }

        public static SMTPTransferSettings Smtp(SmtpSink sink)
        {
            // The port is read from the sink, which only knows it after it has started listening.
            var settings = new SMTPTransferSettings { HostName = "127.0.0.1", PortNumber = sink.Port, Subject = "Export files", Body = "The export" };
            settings.MailFrom = new MailAddress("offsite@example.org", "OffSite");
            settings.MailToList.Add(new MailAddress("receiver@example.org", "Receiver"));
            return settings;
        }

        /// <summary>Reads a file from the FTP user's home.</summary>
        public static string FtpDownload(string name)
        {
            var settings = Ftp();
            var request = (FtpWebRequest)WebRequest.Create("ftp://" + settings.HostName + ":" + settings.PortNumber + "/" + name);
            // Logs in with the plain fixed credentials rather than the settings' encrypted
            // password, and uses the settings only for host and port.
            request.Credentials = new NetworkCredential(User, Password);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>Reads a file from the SFTP user's home.</summary>
        public static string SftpDownload(string path)
        {
            // Calling Sftp here gives host and port and also installs the contract key if none is
            // available.
            var settings = Sftp();
            using (var client = new Renci.SshNet.SftpClient(settings.HostName, settings.PortNumber, User, Password))
            {
                client.Connect();
                return client.ReadAllText(path);
            }
        }
    }

    /// <summary>
    /// A minimal SMTP server on a free local port that accepts every mail and keeps its raw text.
    /// </summary>
    sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, and Port reads the chosen one after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Serve adds to this list under a lock on it, so a reader locks on the list too, to keep
        /// clear of the server thread.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        public SmtpSink()
        {
            listener.Start();
            // A background thread does not keep the test process alive after the tests end.
            new Thread(Run) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        void Run()
        {
            // Stopping the listener in Dispose makes the pending accept throw, and one of the two
            // catches below then ends the thread quietly.
            try
            {
                // Serves one client at a time: the next connection is accepted only after the
                // previous one has ended.
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        Serve(client.GetStream());
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        void Serve(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            // The 220 greeting goes first because an SMTP client waits for it before sending its
            // first command.
            writer.WriteLine("220 localhost SMTP sink");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Commands are compared in upper case, so "data" and "DATA" are treated alike.
                var command = line.ToUpperInvariant();
                if (command.StartsWith("DATA"))
                {
                    writer.WriteLine("354 End data with <CRLF>.<CRLF>");
                    var message = new StringBuilder();
                    // The message ends at a line holding only a dot. Other lines are stored as
                    // received, without removing any leading dot, and a closed connection also
                    // ends the message.
                    while ((line = reader.ReadLine()) != null && line != ".")
                    {
                        message.AppendLine(line);
                    }
                    lock (Messages)
                    {
                        Messages.Add(message.ToString());
                    }
                    // The reply goes out only after the message is stored, so a client that got
                    // 250 will find it in Messages.
                    writer.WriteLine("250 OK queued");
                }
                else if (command.StartsWith("QUIT"))
                {
                    writer.WriteLine("221 Bye");
                    return;
                }
                else
                {
                    // Every other command, such as HELO, EHLO, MAIL or RCPT, just gets 250.
                    writer.WriteLine("250 OK");
                }
            }
        }

        public void Dispose()
        {
            // Stopping the listener ends the Run loop as well.
            listener.Stop();
        }
    }
}
