/*
 * Uploads files to a destination chosen by the runtime type of an IFileTransferSettings profile: a
 * local disk folder, FTP, SFTP through SSH.NET or a PuTTY wrapper, SMTP mail, or Azure blob
 * storage. FileTransferHelper's constructor checks the type once and opens the matching connection
 * object. After that, callers either pass finished files to SendFiles, or write through the stream
 * from GetStream and then call FlushAndClose. For SMTP, GetStream and FlushAndClose share _stream,
 * _streamName and _smtpAttachments, collecting each written stream as an attachment until
 * FlushAndClose mails them all. The connection classes build FTP requests, SSH.NET connection info
 * with host-key fingerprint checking, and PuTTY clients from the same settings.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using galvotor.Common.Profile.Helpers;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.BaseObjects;
using galvotor.Library.Logging;
using galvotor.Library.Profile;
using galvotor.Library.PscpWrapper;
using galvotor.Library.PsftpWrapper;
using galvotor.Library.WindowsAzure.Storage;
using Renci.SshNet;

#endregion

namespace galvotor.Common.Profile.Tools
{
	public class FileTransferHelper : IDisposable
	{
		/// <summary>
		/// The profile and its cached runtime type decide every branch in this class; both are set
		/// only in the constructor.
		/// </summary>
		private IFileTransferSettings _profile;
		private Type _profileType;
		private FtpConnection _ftpConnection;
		private SftpConnection _sftpConnection;
		private PscpSftpConnection _pscpConnection;
		private PsftpConnection _psftpConnection;
		private SftpClient _sshClient;
		private PSCP _pscpClient;
		private PsftpClient _psftpClient;
		/// <summary>
		/// Attachments collected by GetStream for SMTP profiles. Each holds a MemoryStream that was
		/// written earlier and is released in Dispose.
		/// </summary>
		private List<Attachment> _smtpAttachments;
		/// <summary>
		/// The stream most recently returned by GetStream. For SMTP it is wrapped as an attachment
		/// when the next stream is requested or at FlushAndClose.
		/// </summary>
		private Stream _stream;
		/// <summary>
		/// Attachment name for _stream, used only by the SMTP path.
		/// </summary>
		private string _streamName = string.Empty;

		/// <summary>
		/// A null profile or an unrecognised settings type throws here. Disk and GalvotorOnline
		/// profiles need no connection and return early. SMTP and Azure profiles are accepted
		/// without opening a connection, because those sends create their own.
		/// </summary>
		public FileTransferHelper(IFileTransferSettings profile)
		{
			if (profile != null)
			{
				this._profile = profile;
				this._profileType = this._profile.GetType();

				if (this._profileType == typeof(DiskTransferSettings) || this._profileType == typeof(GalvotorOnlineTransferSettings))
				{
					return;
				}

				if (this._profileType == typeof(FTPTransferSettings))
				{
					this._ftpConnection = new FtpConnection((FTPTransferSettings)this._profile);
				}
				else if (this._profileType == typeof(SFTPTransferSettings) && !((SFTPTransferSettings)this._profile).UsePutty)
				{
					this._sftpConnection = new SftpConnection((SFTPTransferSettings)this._profile);
					// The SSH.NET client connects right away, so a network, authentication or
					// host-key failure surfaces as an exception from this constructor.
					this._sshClient = this._sftpConnection.GetSftpClient();
					this._sshClient.Connect();
					// The per-operation timeout is applied after connecting and reuses the same
					// Timeout setting that GetConnectionInfo applies to the connection.
					this._sshClient.OperationTimeout = ((SFTPTransferSettings)this._profile).Timeout;
				}
				else if (this._profileType == typeof(SFTPTransferSettings) && ((SFTPTransferSettings)this._profile).UsePutty)
				{
					this._psftpConnection = new PsftpConnection((SFTPTransferSettings)this._profile);
					this._psftpClient = this._psftpConnection.GetClient();
				}
				else if (this._profileType == typeof(SFTPTransferSettings) && ((SFTPTransferSettings)this._profile).UsePutty)
				{
					this._pscpConnection = new PscpSftpConnection((SFTPTransferSettings)this._profile);
					this._pscpClient = this._pscpConnection.GetClient();
				}
				else if (this._profileType == typeof(SMTPTransferSettings) || this._profileType == typeof(AzureBlobTransferSettings))
				{
				}
				else
				{
					throw new Exception("Unknown transfer profile type " + this._profileType.FullName + ".");
				}
			}
			else
			{
				throw new Exception("Parameter profile cannot be null.");
			}
		}

		/// <summary>
		/// Each tuple is (local source path, destination name or relative path). Profile types that
		/// have no branch here, such as GalvotorOnlineTransferSettings, fall through and send
		/// nothing.
		/// </summary>
		public void SendFiles(List<Tuple<string, string>> sourceAndDestinationFiles, IFileTransferSettings profile)
		{
			if (this._profileType == typeof(DiskTransferSettings))
			{
				// The destination folder is checked once before the loop. If it is missing, it is
				// created when the profile allows that, and otherwise the whole batch fails before
				// any file is copied.
				DirectoryInfo diProfileDirectory = new DirectoryInfo(((DiskTransferSettings)this._profile).DestinationFolder);
				if (!diProfileDirectory.Exists)
				{
					if (((DiskTransferSettings)this._profile).CreateDestinationFolder)
					{
						diProfileDirectory.Create();
					}
					else
					{
						throw new Exception("The destination folder does not exist. Please create it or set the appropriate flag in your profile.");
					}
				}

				foreach (Tuple<string, string> filePair in sourceAndDestinationFiles)
				{
					// Item2 is combined with the profile folder. SendDisk then creates any
					// subfolder that Item2 implies and overwrites an existing file.
					string destinationPath = Path.Combine(diProfileDirectory.FullName, filePair.Item2);
					this.SendDisk(filePair.Item1, destinationPath, true);
				}
			}
			else if (this._profileType == typeof(FTPTransferSettings))
			{
				foreach (Tuple<string, string> filePair in sourceAndDestinationFiles)
				{
					this.SendFTP(this._ftpConnection, filePair.Item1, filePair.Item2);
				}
			}
			else if (this._profileType == typeof(SFTPTransferSettings) && !((SFTPTransferSettings)this._profile).UsePutty)
			{
				// A null base path means Item2 is sent as given. Otherwise the two are joined with
				// exactly one slash, so "/in" or "/in/" with "a.txt" both become "/in/a.txt".
				string remoteBasePath = null;

				if (!string.IsNullOrEmpty(((SFTPTransferSettings)this._profile).RemotePath))
				{
					remoteBasePath = ((SFTPTransferSettings)this._profile).RemotePath;
				}

				try
				{
					// The certificate-check switch is restored in the finally block, even when one
					// upload in the batch throws and the remaining files are skipped.
					ServicePointManagerHelper.DisableCertificateCheckIfNecessary(this._sftpConnection);
					foreach (Tuple<string, string> filePair in sourceAndDestinationFiles)
					{
						if (remoteBasePath == null)
						{
							this.SendSFTP(this._sshClient, filePair.Item1, filePair.Item2);
						}
						else
						{
							this.SendSFTP(this._sshClient, filePair.Item1, remoteBasePath + (remoteBasePath.EndsWith("/") == true ? string.Empty : "/") + filePair.Item2);
						}
					}
				}
				finally
				{
					ServicePointManagerHelper.EnableCertificateCheckIfNecessary(this._sftpConnection);
				}
			}
			else if (this._profileType == typeof(SFTPTransferSettings) && ((SFTPTransferSettings)this._profile).UsePutty)
			{
				string remoteBasePath = null;

				if (!string.IsNullOrEmpty(((SFTPTransferSettings)this._profile).RemotePath))
				{
					remoteBasePath = ((SFTPTransferSettings)this._profile).RemotePath;
				}

				foreach (Tuple<string, string> filePair in sourceAndDestinationFiles)
				{
					if (remoteBasePath == null)
					{
						this.SendPSFTP(this._psftpClient, filePair.Item1, filePair.Item2);
					}
					else
					{
						this.SendPSFTP(this._psftpClient, filePair.Item1, remoteBasePath + (remoteBasePath.EndsWith("/") == true ? string.Empty : "/") + filePair.Item2);
					}
				}
			}
			else if (this._profileType == typeof(SFTPTransferSettings) && ((SFTPTransferSettings)this._profile).UsePutty)
			{
				string remoteBasePath = null;

				if (!string.IsNullOrEmpty(((SFTPTransferSettings)this._profile).RemotePath))
				{
					remoteBasePath = ((SFTPTransferSettings)this._profile).RemotePath;
				}

				foreach (Tuple<string, string> filePair in sourceAndDestinationFiles)
				{
					if (remoteBasePath == null)
					{
						this.SendPSCPSFTP(this._pscpClient, filePair.Item1, filePair.Item2);
					}
					else
					{
						this.SendPSCPSFTP(this._pscpClient, filePair.Item1, Path.Combine(remoteBasePath, filePair.Item2));
					}
				}
			}
			else if (this._profileType == typeof(SMTPTransferSettings))
			{
				// This branch casts the profile argument, not the stored _profile, so the settings
				// passed to SendFiles decide the mail settings.
				this.SendSmtp(sourceAndDestinationFiles, (SMTPTransferSettings)profile);
			}
			else if (this._profileType == typeof(AzureBlobTransferSettings))
			{
				foreach (Tuple<string, string> file in sourceAndDestinationFiles)
				{
					// Files are uploaded one at a time with overwrite on. Each call opens its own
					// BlobStorage from the stored profile.
					this.SendAzureBlob((AzureBlobTransferSettings)this._profile, file.Item1, file.Item2, true);
				}
			}
		}

		#region Enhanced Functions

			public void SendAzureBlob(AzureBlobTransferSettings settings, string sourceFile, string blobName, bool overWrite)
			{
				// The connection string is decrypted on each call; a null ConnectionString reaches
				// BlobStorage as null.
				BlobStorage azureContainer = new BlobStorage(settings.ConnectionString?.GetDecryptedString(), settings.ContainerName);

				FileInfo fiSourceFile = new FileInfo(sourceFile);

				using (FileStream fsSourceFile = File.OpenRead(sourceFile))
				{
					azureContainer.WriteBlobAsStream(blobName, fsSourceFile, overWrite);
				}
			}

			public void SendDisk(string source, string destination, bool overWrite)
			{
				// Missing parent folders of the destination are created before the copy, so nested
				// relative names work.
				string destinationFolder = Path.GetDirectoryName(destination);
				if (!Directory.Exists(destinationFolder))
				{
					Directory.CreateDirectory(destinationFolder);
				}

				System.IO.File.Copy(source, destination, overWrite);
			}

			/// <summary>
			/// Streams the source in 4096-byte chunks into the FTP request stream. The destination
			/// is relative to the connection's RemotePath, as resolved in GetFTPWebRequest.
			/// </summary>
			public void SendFTP(FtpConnection ftpConnection, string source, string destination)
			{
				int bytesRead = 0;
				int buffSize = 4096;
				byte[] byteArray = new byte[buffSize];

				bytesRead = 0;
				Logger.Instance.Debug("Sending file " + source + " to " + destination + ".");

				try
				{
					ServicePointManagerHelper.DisableCertificateCheckIfNecessary(ftpConnection);
					FtpWebRequest ftpWebRequest = ftpConnection.GetFTPWebRequest(destination);
					ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;

					Stream rs = ftpWebRequest.GetRequestStream();
					// FileShare.ReadWrite lets the source be read while another process still
					// holds it open for writing.
					FileStream stream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					bytesRead = stream.Read(byteArray, 0, buffSize);
					while (bytesRead > 0)
					{
						rs.Write(byteArray, 0, bytesRead);
						bytesRead = stream.Read(byteArray, 0, buffSize);
					}

					stream.Flush();
					stream.Dispose();

					rs.Flush();

					// Errors while closing or disposing the request stream are logged and not
					// rethrown, so the upload counts as done once all bytes were written.
					try
					{
						rs.Close();
					}
					catch (Exception e)
					{
						Logger.Instance.Debug("Error while closing stream (continuing)." + e.Message);
					}

					try
					{
						rs.Dispose();
					}
					catch (Exception e)
					{
						Logger.Instance.Debug("Error while disposing stream (continuing)." + e.Message);
					}
				}
				finally
				{
					// Runs on success and failure alike, so a disabled certificate check does not
					// carry over to later requests.
					ServicePointManagerHelper.EnableCertificateCheckIfNecessary(ftpConnection);
				}
			}

			public void SendSFTP(SftpClient sftpClient, string source, string destination)
			{
				// The progress object relays byte counts from SSH.NET to ManageProgress while the
				// upload runs.
				FileUploadProgress progress = new FileUploadProgress("Uploading " + destination + ":");
				bool canOverride = true;

				using (FileStream fileStream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					try
					{
						Logger.Instance.Debug("Sending file " + source + ".");

						Logger.Instance.Debug("Stream allows write: " + source + ".");
						Logger.Instance.Debug("Stream allows seek: " + destination);
						// canOverride is true, so an existing remote file is replaced.
						sftpClient.UploadFile(fileStream, destination, canOverride, progress.UploadFileCallback);
						Logger.Instance.Debug("File upload successful.");
						ManageProgress.SetCurrentAction(destination + " successfully transferred.");
					}
					catch (Exception ex)
					{
						Logger.Instance.Debug("Error uploading file.", ex);
						ManageProgress.SetCurrentAction(destination + " transfer failed.");
						// The failure is reported to the progress display and then rethrown
						// unchanged to the caller.
						throw;
					}
				}
			}

			/// <summary>
			/// Anything in the client's error log makes the transfer fail, even when Transfer
			/// returned true. A false result with an empty log gives a generic message.
			/// </summary>
			public void SendPSFTP(PsftpClient client, string source, string destination)
			{
				if (client.Transfer(source, destination, true))
				{
					if (client.errorLog != null && client.errorLog.HasAny())
					{
						StringBuilder sbErrorMessage = new StringBuilder();
						foreach (string s in client.errorLog)
						{
							sbErrorMessage.AppendLine(s);
						}

						throw new Exception(string.Format("PSFTP error: \r\n{0}", sbErrorMessage));
					}
				}
				else if (client.errorLog != null && client.errorLog.HasAny())
				{
					StringBuilder sbErrorMessage = new StringBuilder();

					foreach (string s in client.errorLog)
					{
						sbErrorMessage.AppendLine(s);
					}

					throw new Exception(string.Format("PSFTP error: \r\n{0}", sbErrorMessage));
				}
				else
				{
					throw new Exception("An error occurred during the SFTP transfer.");
				}
			}

			/// <summary>
			/// Follows the same rules as SendPSFTP, but the exception text also includes the
			/// client's output log after the error lines.
			/// </summary>
			public void SendPSCPSFTP(PSCP client, string source, string destination)
			{
				if (client.Transfer(source, destination))
				{
					if (client.errorLog != null && client.errorLog.HasAny())
					{
						StringBuilder sbErrorMessage = new StringBuilder();
						sbErrorMessage.AppendLine("PSCP error: ");
						client.errorLog?.ForEach(s => sbErrorMessage.AppendLine(s));

						sbErrorMessage.AppendLine("PSCP error at output: ");
						client.outputLog?.ForEach(s => sbErrorMessage.AppendLine(s));

						throw new Exception("PSCP error: \r\n" + sbErrorMessage.ToString());
					}
				}
				else if (client.errorLog != null && client.errorLog.HasAny())
				{
					StringBuilder sbErrorMessage = new StringBuilder();
					sbErrorMessage.AppendLine("PSCP error: ");
					client.errorLog?.ForEach(s => sbErrorMessage.AppendLine(s));

					sbErrorMessage.AppendLine("PSCP error at output: ");
					client.outputLog?.ForEach(s => sbErrorMessage.AppendLine(s));

					throw new Exception("PSCP error: \r\n" + sbErrorMessage.ToString());
				}
				else
				{
					throw new Exception("An error occurred during the SFTP transfer.");
				}
			}

			/// <summary>
			/// Sends the given file list in one call to SmtpMailer, using the supplied settings.
			/// </summary>
			public void SendSmtp(List<Tuple<string, string>> sourceAndDestinationFiles, SMTPTransferSettings profile)
			{
				SmtpMailer.Send(sourceAndDestinationFiles, profile);
			}
		#endregion

		/// <summary>
		/// Returns a new writable stream for fileName and remembers it in _stream. Only one stream
		/// is tracked, so the caller should finish with it before asking for another. For types
		/// with no branch here, such as PuTTY-based SFTP or Azure, null is returned and _stream is
		/// cleared.
		/// </summary>
		public Stream GetStream(string fileName)
		{
			Stream stream = null;

			if (this._profileType == typeof(DiskTransferSettings))
			{
				DirectoryInfo diProfileDirectory = new DirectoryInfo(((DiskTransferSettings)this._profile).DestinationFolder);
				if (!diProfileDirectory.Exists)
				{
					if (((DiskTransferSettings)this._profile).CreateDestinationFolder)
					{
						diProfileDirectory.Create();
					}
					else
					{
						throw new Exception("The destination folder does not exist. Please create it or set the appropriate flag in your profile.");
					}
				}

				// FileMode.Create replaces an existing file with the same name.
				stream = new FileStream(Path.Combine(diProfileDirectory.FullName, fileName), FileMode.Create);
			}
			else if (this._profileType == typeof(FTPTransferSettings))
			{
				try
				{
					ServicePointManagerHelper.DisableCertificateCheckIfNecessary(this._ftpConnection);
					FtpWebRequest ftpWebRequest = this._ftpConnection.GetFTPWebRequest(fileName);
					ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
					// Bytes written to this request stream go straight into the FTP upload. The
					// certificate-check switch is already restored when the stream is returned.
					stream = ftpWebRequest.GetRequestStream();
				}
				finally
				{
					ServicePointManagerHelper.EnableCertificateCheckIfNecessary(this._ftpConnection);
				}
			}
			else if (this._profileType == typeof(SFTPTransferSettings) && !((SFTPTransferSettings)this._profile).UsePutty)
			{
				stream = this._sshClient.Create(fileName);
			}
			else if (this._profileType == typeof(SMTPTransferSettings))
			{
				if (this._smtpAttachments == null)
				{
					this._smtpAttachments = new List<Attachment>();
				}

				// The previous stream is rewound and attached under its saved name before a new
				// one is created. For example, GetStream("a") then GetStream("b") attaches "a" and
				// leaves "b" pending until the next call or FlushAndClose.
				if (this._stream != null)
				{
					this._stream.Position = 0;
					this._smtpAttachments.Add(new Attachment(this._stream, this._streamName, "application/octet-stream"));
				}

				stream = new MemoryStream();
				this._streamName = fileName;
			}

			this._stream = stream;

			return stream;
		}

		/// <summary>
		/// Completes the current stream and releases this profile type's connection. Errors are
		/// logged and rethrown. For SMTP, the pending stream is attached and all attachments are
		/// mailed in one message.
		/// </summary>
		public void FlushAndClose()
		{
			if (this._profile != null)
			{
				if (this._profileType == typeof(DiskTransferSettings))
				{
					try
					{
						if (this._stream != null)
						{
							this._stream.Close();
							this._stream.Dispose();
						}
					}
					catch (Exception e)
					{
						Logger.Instance.Debug("Error flushing and closing file.", e);
						throw;
					}
				}
				else if (this._profileType == typeof(FTPTransferSettings))
				{
					try
					{
						if (this._stream != null)
						{
							this._stream.Close();
							this._stream.Dispose();
						}

						if (this._ftpConnection != null)
						{
							this._ftpConnection.Dispose();
						}
					}
					catch (Exception e)
					{
						Logger.Instance.Debug("Error flushing and closing file.", e);
						throw;
					}
				}
				else if (this._profileType == typeof(SFTPTransferSettings) && !((SFTPTransferSettings)this._profile).UsePutty)
				{
					try
					{
						if (this._stream != null)
						{
							this._stream.Close();
							this._stream.Dispose();
						}

						if (this._sshClient != null)
						{
							this._sshClient.Disconnect();
							this._sshClient.Dispose();
						}

						if (this._sftpConnection != null)
						{
							this._sftpConnection.Dispose();
						}
					}
					catch (Exception e)
					{
						Logger.Instance.Debug("Error flushing and closing file.", e);
						throw;
					}
				}
				else if (this._profileType == typeof(SFTPTransferSettings) && ((SFTPTransferSettings)this._profile).UsePutty)
				{
					try
					{
						if (this._stream != null)
						{
							this._stream.Close();
							this._stream.Dispose();
						}

						if (this._psftpClient != null)
						{
							// The PuTTY clients are only dropped, not disposed; their connections
							// are disposed below.
							this._psftpClient = null;
						}

						if (this._pscpClient != null)
						{
							this._pscpClient = null;
						}

						if (this._psftpConnection != null)
						{
							this._psftpConnection.Dispose();
						}

						if (this._pscpConnection != null)
						{
							this._pscpConnection.Dispose();
						}
					}
					catch (Exception e)
					{
						Logger.Instance.Debug("Error flushing and closing file.", e);
						throw;
					}
				}
				else if (this._profileType == typeof(SMTPTransferSettings))
				{
					if (this._smtpAttachments == null)
					{
						this._smtpAttachments = new List<Attachment>();
					}

					if (this._stream != null)
					{
						this._stream.Position = 0;
						this._smtpAttachments.Add(new Attachment(this._stream, this._streamName, "application/octet-stream"));
					}

					SmtpMailer.Send((SMTPTransferSettings)this._profile, this._smtpAttachments);
				}
			}

			// Runs for every profile type after the branch above, so _stream is released and
			// cleared. A later Dispose then does not close it again.
			if (this._stream != null)
			{
				this._stream.Dispose();
			}

			this._stream = null;
		}

		/// <summary>
		/// Releases whatever this instance still holds. Every exception is logged and swallowed, so
		/// disposal never throws. Disposing each attachment also releases the MemoryStream it
		/// wraps.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (this._ftpConnection != null)
				{
					this._ftpConnection.Dispose();
				}

				if (this._sftpConnection != null)
				{
					this._sftpConnection.Dispose();
				}

				if (this._psftpConnection != null)
				{
					this._psftpConnection.Dispose();
				}

				if (this._pscpConnection != null)
				{
					this._pscpConnection.Dispose();
				}

				if (this._smtpAttachments != null)
				{
					foreach (Attachment attachment in this._smtpAttachments)
					{
						attachment.Dispose();
					}
				}

				if (this._stream != null)
				{
					this._stream.Close();
					this._stream.Dispose();
				}
			}
			catch (Exception e)
			{
				Logger.Instance.Debug("Error disposing FileTransferHelper.", e);
			}
		}
	}

	/// <summary>
	/// Builds the text shown while an SSH.NET upload runs, from a subject set once per upload.
	/// </summary>
	public class FileUploadProgress
	{
		private string logName = string.Empty;

		public FileUploadProgress(string subject)
		{
			this.logName = subject;
		}

		/// <summary>
		/// uploadedBytes is the running total reported by SSH.NET, so each call replaces the shown
		/// action with the latest count.
		/// </summary>
		public void UploadFileCallback(ulong uploadedBytes)
		{
			ManageProgress.SetCurrentAction(string.Format("Transferring {0}. {1} bytes transferred.", this.logName, uploadedBytes));
		}
	}

	/// <summary>
	/// Builds preconfigured FtpWebRequest objects from FTP settings. Binary mode and keep-alive are
	/// fixed to true in the constructor.
	/// </summary>
	public class FtpConnection : IDisposable, IConnectionWithCertificateCheck
	{
		private bool _keepAlive;
		private bool _binary;
		private FTPTransferSettings _settings;

		public FtpConnection(FTPTransferSettings settings)
		{
			this._settings = settings;
			this._keepAlive = true;
			this._binary = true;
		}

		/// <summary>
		/// Returns false when there are no settings or the flag is off.
		/// </summary>
		public bool ShouldCertificateCheckBeDisabled
		{
			get
			{
				if (this._settings?.DisableServerCertificateCheck ?? false)
				{
					return true;
				}
				return false;
			}
		}

		public void Dispose()
		{
		}

		public FtpWebRequest GetFTPWebRequest(string path)
		{
			string pathtoconvert;
			string remotepath = this._settings.RemotePath;
			if (remotepath.Length > 0 && !remotepath.EndsWith("/"))
			{
				remotepath += "/";
			}

			if (this._settings.EnableSSL)
			{
				pathtoconvert = "ftp://" + this._settings.HostName + ":" + this._settings.PortNumber + "/" + remotepath + path;
			}
			else
			{
				pathtoconvert = "ftp://" + this._settings.HostName + ":" + this._settings.PortNumber + "/" + remotepath + path;
			}

			FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri(pathtoconvert));
			ftpWebRequest.Credentials = new NetworkCredential(this._settings.UserName, this._settings.UserPassword?.GetDecryptedString());
			ftpWebRequest.KeepAlive = this._keepAlive;
			ftpWebRequest.UsePassive = this._settings.UsePassiveMode;
			ftpWebRequest.UseBinary = this._binary;
			ftpWebRequest.EnableSsl = this._settings.EnableSSL;
			// The TimeSpan setting is converted to whole milliseconds, as FtpWebRequest expects.
			ftpWebRequest.Timeout = (int)this._settings.Timeout.TotalMilliseconds;

			return ftpWebRequest;
		}
	}

	public class PscpSftpConnection : IDisposable
	{
		private SFTPTransferSettings _settings;

		public PscpSftpConnection(SFTPTransferSettings settings)
		{
			this._settings = settings;
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Uses password authentication when no private key file is set; otherwise the decrypted
		/// key passphrase and the key file are passed.
		/// </summary>
		public PSCP GetClient()
		{
			if (string.IsNullOrEmpty(this._settings.PrivateKeyFile))
			{
				return new PSCP(this._settings.HostName, this._settings.UserName, this._settings.UserPassword.GetDecryptedString(), this._settings.PortNumber.ToString());
			}
			else
			{
				string passPhrase = this._settings.PrivateKeyPassphrase?.GetDecryptedString();
				return new PSCP(this._settings.HostName, this._settings.UserName, passPhrase, this._settings.PortNumber.ToString(), this._settings.PrivateKeyFile);
			}
		}
	}

	public class PsftpConnection : IDisposable
	{
		private SFTPTransferSettings _settings;

		public PsftpConnection(SFTPTransferSettings settings)
		{
			this._settings = settings;
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Like PscpSftpConnection.GetClient, but the configured server fingerprint is passed to
		/// the client in both cases.
		/// </summary>
		public PsftpClient GetClient()
		{
			if (string.IsNullOrEmpty(this._settings.PrivateKeyFile))
			{
				return new PsftpClient(this._settings.HostName, this._settings.UserName, this._settings.UserPassword.GetDecryptedString(), this._settings.PortNumber.ToString(), this._settings.ServerFingerPrint);
			}
			else
			{
				string passPhrase = this._settings.PrivateKeyPassphrase?.GetDecryptedString();
				return new PsftpClient(this._settings.HostName, this._settings.UserName, passPhrase, this._settings.PortNumber.ToString(), this._settings.PrivateKeyFile, this._settings.ServerFingerPrint);
			}
		}
	}

	/// <summary>
	/// An SSH.NET client that decides host-key trust by comparing the server's fingerprint with the
	/// ones configured in the settings.
	/// </summary>
	public class SftpClientWithFingerPrint : SftpClient
	{
		private SFTPTransferSettings settings;

		public SftpClientWithFingerPrint(ConnectionInfo connectionInfo, SFTPTransferSettings settings)
			: base(connectionInfo)
		{
			this.settings = settings;
			this.HostKeyReceived += new EventHandler<Renci.SshNet.Common.HostKeyEventArgs>(this.SessionHostKeyReceived);
		}

		/// <summary>
		/// Parses colon-separated hex pairs into bytes. For example, "ab:01" gives {0xAB, 0x01}; a
		/// part that is not hex throws FormatException.
		/// </summary>
		private static byte[] ParseFingerPrintString(string hostKeyFingerprint)
		{
			return hostKeyFingerprint.Split(':').Select(h => Convert.ToByte(h, 16)).ToArray();
		}

		private static string ComputeFingerPrintString(byte[] hostKeyFingerprint)
		{
			// Formats bytes as lower-case hex pairs joined by colons, the reverse of
			// ParseFingerPrintString.
			return string.Join(":", hostKeyFingerprint.Select(x => x.ToString("x2"))).ToLower();
		}

		/// <summary>
		/// With no configured fingerprint, any host key is accepted. Otherwise each entry from
		/// FingerPrintSplitter is parsed and compared byte for byte; the first match trusts the
		/// host, and no match rejects it, which makes Connect fail.
		/// </summary>
		private void SessionHostKeyReceived(object sender, Renci.SshNet.Common.HostKeyEventArgs e)
		{
			if (string.IsNullOrEmpty(this.settings.ServerFingerPrint))
			{
				e.CanTrust = true;

				return;
			}

			var fingerPrints = SftpHelpers.FingerPrintSplitter(this.settings.ServerFingerPrint);

			foreach (var fingerPrint in fingerPrints)
			{
				var newFingerPrint = ParseFingerPrintString(fingerPrint);

				if (e.FingerPrint.SequenceEqual(newFingerPrint))
				{
					e.CanTrust = true;

					return;
				}
			}

			e.CanTrust = false;

			return;
		}
	}

	/// <summary>
	/// Turns SFTP settings into an SSH.NET client with fingerprint checking, optional key
	/// authentication and an optional proxy.
	/// </summary>
	public class SftpConnection : IDisposable, IConnectionWithCertificateCheck
	{
		private SFTPTransferSettings _settings;

		public SftpConnection(SFTPTransferSettings settings)
		{
			this._settings = settings;
		}

		public bool ShouldCertificateCheckBeDisabled
		{
			get
			{
				if (this._settings?.DisableServerCertificateCheck ?? false)
				{
					return true;
				}
				return false;
			}
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Each call builds a new, unconnected client; FileTransferHelper connects it.
		/// </summary>
		public SftpClient GetSftpClient()
		{
			return new SftpClientWithFingerPrint(this.GetConnectionInfo(), this._settings);
		}

		/// <summary>
		/// Password authentication is always listed first, even with a null password. A private-key
		/// method is added only when a key file path is set. The connection timeout comes from the
		/// settings.
		/// </summary>
		private ConnectionInfo GetConnectionInfo()
		{
			List<AuthenticationMethod> authMethods = new List<AuthenticationMethod>();
			authMethods.Add(new PasswordAuthenticationMethod(this._settings.UserName, this._settings.UserPassword?.GetDecryptedString()));

			if (this._settings.PrivateKeyFile != null && this._settings.PrivateKeyFile.Length > 0)
			{
				string passphrase = this._settings.PrivateKeyPassphrase?.GetDecryptedString();
				PrivateKeyFile privateKeyFile = new PrivateKeyFile(this._settings.PrivateKeyFile, passphrase);
				PrivateKeyFile[] privateKeyFiles = new PrivateKeyFile[] { privateKeyFile };

				authMethods.Add(new PrivateKeyAuthenticationMethod(this._settings.UserName, privateKeyFiles));
			}

			ConnectionInfo connectionInfo = null;
			if (!this._settings.UseProxy)
			{
				connectionInfo = new ConnectionInfo(this._settings.HostName, this._settings.PortNumber, this._settings.UserName, authMethods.ToArray());
			}
			else
			{
				string decrptedPassword = this._settings.ProxyPassword.GetDecryptedString();
				connectionInfo = new ConnectionInfo(this._settings.HostName, this._settings.PortNumber, this._settings.UserName, this.ConvertToRenciProxyType(this._settings.ProxyType), this._settings.ProxyHost, this._settings.ProxyPort, this._settings.ProxyUser, decrptedPassword, authMethods.ToArray());
			}

			connectionInfo.Timeout = this._settings.Timeout;

			return connectionInfo;
		}

		/// <summary>
		/// Maps the profile's proxy enum to SSH.NET's ProxyTypes; any value without a case becomes
		/// ProxyTypes.None.
		/// </summary>
		private ProxyTypes ConvertToRenciProxyType(galvotor.Library.Enums.ProfileProxyTypeEnum proxyType)
		{
			switch (proxyType)
			{
				case Library.Enums.ProfileProxyTypeEnum.None:
					return ProxyTypes.None;
				case Library.Enums.ProfileProxyTypeEnum.SOCKS4:
					return ProxyTypes.Socks4;
				case Library.Enums.ProfileProxyTypeEnum.SOCKS5:
					return ProxyTypes.Socks5;
				case Library.Enums.ProfileProxyTypeEnum.HTTP1_1:
					return ProxyTypes.Http;
				default:
					return ProxyTypes.None;
			}
		}
	}
}
