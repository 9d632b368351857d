/*
 * Client wrapper around a remote system service and any number of alternate download hosts, with
 * each public method translating one service call into plain .NET results. Calls go through one
 * lazily created system proxy, and most methods close it right after the call. Failures surface in
 * two ways: the boolean mail and report methods swallow every exception and return false, while
 * the data getters throw an Exception carrying the server's first error message. Service
 * availability is cached in a static flag shared by all instances. Alternate download hosts are
 * probed once per instance and remembered in a list, so a host found offline is skipped on every
 * later call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

using galvotor.Common.Objects.Communication;
using galvotor.Library.Assemblies;
using galvotor.Library.Converters;
using galvotor.Library.Encryption;
using galvotor.Library.Streams;
using galvotor.Library.WcfClientManager;
using galvotor.Library.OffSiteEnvironment;

using galvotor.Library.WcfClientManager.SystemService;
using galvotor.Library.Wrappers;

namespace galvotor.Common.WCFClients
{
    /// <summary>
    /// The suppression covers the bare catch blocks below, which convert any failure, including
    /// proxy creation errors, into a false or offline result.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The service availbility is not determined by the result of the method and thus the exception is unimportant.")]
    public class SystemClient
    {
        #region private
        static SystemClient()
        {
        }

        /// <summary>
        /// Host, port and binding are stored as given, null included, and only read when GetProxy
        /// first asks ProxyManager for a system service proxy.
        /// </summary>
        string portalApiLocation;
        string portalApiPort;
        string portalApiBinding;

        /// <summary>
        /// Created on the first GetProxy call and then reused; Close only acts once this has been
        /// set.
        /// </summary>
        ProxyBase<ISystemService> proxy;
        /// <summary>
        /// Passed unchanged to ProxyManager as its first argument when the system proxy is created.
        /// </summary>
        bool useCachedProxy = true;
        /// <summary>
        /// Static, so one availability result is shared by every SystemClient in the process; null
        /// means no probe has run yet.
        /// </summary>
        static bool? serviceOnline;

        /// <summary>
        /// Per-instance registry of alternate hosts already probed, keyed by Binding, Host and
        /// Port; GetSpecificFile and UploadDistributedFile both read and extend it.
        /// </summary>
        List<DownloadServiceConnection> alternativeList = new List<DownloadServiceConnection>();

        /// <param name="portalApiLocation">Url without protocol</param>
        public SystemClient(bool useCachedProxy = true, string portalApiLocation = null, string portalApiPort = null, string portalApiBinding = null)
        {
            this.portalApiLocation = portalApiLocation;
            this.portalApiPort = portalApiPort;
            this.portalApiBinding = portalApiBinding;

            this.useCachedProxy = useCachedProxy;
        }

        /// <summary>
        /// Lazy creation means a client whose methods are never called never contacts ProxyManager;
        /// every later call returns the same proxy object.
        /// </summary>
        ProxyBase<ISystemService> GetProxy()
        {
            if (proxy == null)
            {
                this.proxy = ProxyManager.GetSystemService(useCachedProxy, portalApiLocation, portalApiPort, portalApiBinding);
            }

            return proxy;
        }

        /// <summary>
        /// Holds one alternate host's address, its download proxy and its probe result.
        /// ServiceOnline is null only in the short gap between being added to the list and the
        /// probe finishing.
        /// </summary>
        private sealed class DownloadServiceConnection
        {
            public string Binding { get; set; }
            public string Host { get; set; }
            public string Port { get; set; }
            public bool? ServiceOnline { get; set; }
            public ProxyBase<galvotor.Library.WcfClientManager.DownloadService.IDownloadService> Proxy { get; set; }
        }
        #endregion

        #region public
        /// <summary>
        /// Goes through GetProxy only when a proxy already exists, so closing an unused client
        /// creates nothing.
        /// </summary>
        public void Close()
        {
            if (proxy != null)
            {
                this.GetProxy().Close();
            }
        }

        /// <summary>
        /// Probes the service by asking for its clock time. Example: the first call on any instance
        /// probes and stores true; a later call from another instance returns true without a
        /// network call unless forceRetry is passed. A failed result or any exception stores false,
        /// which then sticks until a forced retry.
        /// </summary>
        public bool IsServiceOnline(bool forceRetry = false)
        {
            if (!serviceOnline.HasValue || forceRetry)
            {
                try
                {
                    galvotor.Library.WcfClientManager.SystemService.CommunicationResultWrapperOfDateTimeOffset5F2dSckg result = this.GetProxy().InnerChannel.GetServerDateTimeUtc();
                    this.GetProxy().Close();

                    serviceOnline = result.IsSuccessful;
                }
                catch
                {
                    serviceOnline = false;
                }
            }

            return serviceOnline.Value;
        }

        /// <summary>
        /// Returns true only when the call succeeds and the service answers true; an unsuccessful
        /// wrapper, a false answer or any exception all give false.
        /// </summary>
        public bool CouldNotLoginWithoutUIOnPC(Guid userId, string pcName)
        {
            bool result = false;
            try
            {
                CommunicationResultWrapperOfboolean wcfResult = this.GetProxy().InnerChannel.CouldNotLoginWithoutUIOnPC(userId, pcName);

                if (wcfResult.IsSuccessful && wcfResult.Result)
                {
                    result = true;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Same success rule as above: true needs both a successful wrapper and a true result, and
        /// exceptions are swallowed.
        /// </summary>
        public bool SendCollectorSchedulerReport(Guid userId, Guid accountId, string title, string data)
        {
            bool result = false;
            try
            {
                CommunicationResultWrapperOfboolean wcfResult = this.GetProxy().InnerChannel.SendCollectorSchedulerReport(userId, accountId, title, data);

                if (wcfResult.IsSuccessful && wcfResult.Result)
                {
                    result = true;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Sends a null attachment id, so the service receives no Guid for attachments.
        /// </summary>
        public bool SendGenericMail(string to, string title, string data)
        {
            return SendGenericMailWithAttachments(to, title, data, null);
        }

        /// <summary>
        /// Success here means only that the call returned without throwing; the operation has no
        /// result wrapper to inspect.
        /// </summary>
        public bool UploadMailAttachment(Guid id, string fileName, Stream streamHolder)
        {
            bool result = false;
            try
            {
                this.GetProxy().InnerChannel.UploadMailAttachment(new UploadMailAttachment { Id = id, FileName = fileName, StreamHolder = streamHolder });
                result = true;

            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The id is forwarded unchanged, null included; any exception is turned into false.
        /// </summary>
        public bool SendGenericMailWithAttachments(string to, string title, string data, Guid? id)
        {
            bool result = false;
            try
            {
                CommunicationResultWrapperOfboolean wcfResult = this.GetProxy().InnerChannel.SendGenericMailWithAttachments(to, title, data, id);

                if (wcfResult.IsSuccessful && wcfResult.Result)
                {
                    result = true;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Reads and writes Globals.Cookie, so the value is shared with everything else using
        /// Globals rather than held per client.
        /// </summary>
        public string CurrentCookie
        {
            get { return Globals.Cookie; }
            set { Globals.Cookie = value; }
        }

        /// <summary>
        /// contractId must be a valid Guid string, since Guid.Parse throws on null or badly formed
        /// input before any service call is made.
        /// </summary>
        public List<galvotor.Common.Objects.Account.OfflineProductVersion> GetLatestVersionDefinitionForContract(string contractId, EnvironmentEnum branch, DateTime localTimeStamp)
        {
            CommunicationResultWrapperOfArrayOfOfflineProductVersion9Eu_PidF5 wcfResult = this.GetProxy().InnerChannel.GetLatestVersionDefinitionForContract(Guid.Parse(contractId), branch, localTimeStamp);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                // A failed call is raised as a plain Exception whose message is the first entry of
                // the server's error list.
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                // The service array is serialized with JsonConverter and read back as a list of
                // the Common OfflineProductVersion type, converting between the service type and
                // the local type.
                return JsonConverter.DeserializeObject<List<galvotor.Common.Objects.Account.OfflineProductVersion>>(JsonConverter.SerializeObject<OfflineProductVersion[]>(wcfResult.Result));
            }
        }

        /// <summary>
        /// Unlike the other getters, an unsuccessful result returns an empty list instead of
        /// throwing; exceptions from the call itself still propagate.
        /// </summary>
        public List<HostDefinition> GetAlternateDownloadLocations(EnvironmentEnum branch)
        {
            CommunicationResultWrapperOfArrayOfHostDefinitionLLUi80rF wcfResult = this.GetProxy().InnerChannel.GetAlternateDownloadLocations(branch);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                return new List<HostDefinition>();
            }
            else
            {
                return JsonConverter.DeserializeObject<List<HostDefinition>>(JsonConverter.SerializeObject<HostDefinition[]>(wcfResult.Result));
            }
        }

        /// <summary>
        /// The JSON round trip below follows the same convert-through-JsonConverter pattern as the
        /// contract version lookup.
        /// </summary>
        public DownloadProductDefinitionWrapper GetLatestVersionDefinitionForProduct(string product, EnvironmentEnum branch)
        {
            CommunicationResultWrapperOfDownloadProductDefinitionWrapperLLUi80rF wcfResult = this.GetProxy().InnerChannel.GetLatestVersionDefinitionForProduct(product, branch);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                return JsonConverter.DeserializeObject<DownloadProductDefinitionWrapper>(JsonConverter.SerializeObject<DownloadProductDefinitionWrapper>(wcfResult.Result));
            }

        }

        /// <summary>
        /// Makes the same call as the availability probe but returns the time and throws on failure
        /// instead of updating the cached flag.
        /// </summary>
        public DateTimeOffset GetServerDateTimeUtc()
        {
            galvotor.Library.WcfClientManager.SystemService.CommunicationResultWrapperOfDateTimeOffset5F2dSckg wcfResult = this.GetProxy().InnerChannel.GetServerDateTimeUtc();
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                return wcfResult.Result;
            }
        }

        /// <returns>Stream may be empty!</returns>
        public Stream GetSpecificFile(Guid buildFileId, List<HostDefinition> alternateDownloadLocations, EnvironmentEnum branch)
        {
            // A stream collects data from each attempt. If a download throws after writing part of
            // the file, a fresh stream replaces it before the next host or the central service
            // writes to it.
            Stream result = new MemoryStream();
            // A null or empty host list skips straight to the central service.
            if (alternateDownloadLocations != null && alternateDownloadLocations.Any())
            {
                foreach (HostDefinition alternative in alternateDownloadLocations)
                {
                    // Matching uses string equality on all three fields, which is case-sensitive,
                    // so "https" and "HTTPS" for the same host create two separate entries.
                    DownloadServiceConnection origin = alternativeList.Where(w => w.Binding == alternative.Binding && w.Host == alternative.Host && w.Port == alternative.Port).FirstOrDefault();

                    if (origin == null)
                    {
                        origin = new DownloadServiceConnection();
                        origin.Binding = (alternative.Binding);
                        origin.Host = (alternative.Host);
                        origin.Port = (alternative.Port);
                        // The entry is registered before probing, so a host that fails its probe
                        // is still remembered and never probed again by this instance.
                        alternativeList.Add(origin);
                        // Download proxies are always requested with false as the first argument,
                        // unlike the system proxy, whose flag comes from the constructor.
                        origin.Proxy = ((ProxyManager.GetDownloadService(false, origin.Host, origin.Port, origin.Binding)));

                        try
                        {
                            galvotor.Library.WcfClientManager.DownloadService.CommunicationResultWrapperOfDateTimeOffset5F2dSckg wcfResultTest = origin.Proxy.InnerChannel.GetServerDateTimeUtc();
                            origin.Proxy.Close();

                            origin.ServiceOnline = wcfResultTest.IsSuccessful;
                        }
                        catch
                        {
                            origin.ServiceOnline = false;
                        }
                    }

                    // Only hosts whose probe succeeded, and which have not failed a download
                    // since, are tried.
                    if (origin.ServiceOnline.HasValue && origin.ServiceOnline.Value)
                    {
                        try
                        {
                            // Fills result from the host's response stream for this build file and
                            // branch.
                            StreamHandler.ReadToEnd(origin.Proxy.InnerChannel.GetSpecificFile(buildFileId, branch), ref result);
                            origin.Proxy.Close();

                            // The first host that delivers the whole file wins; remaining hosts in
                            // the list are not tried.
                            return result;
                        }
                        catch
                        {
                            // Marks the host offline for the rest of this instance's lifetime, so
                            // this and later calls fall through to the next host.
                            origin.ServiceOnline = false;
                            result = new MemoryStream();
                        }

                    }
                }
            }

            // The fallback uses the shared cached availability without forcing a retry, so once
            // any client has recorded the service as offline, this path throws without trying the
            // network.
            if (IsServiceOnline())
            {
                // The central service call takes only the file id; the branch is used only for
                // alternate hosts.
                StreamHandler.ReadToEnd(this.GetProxy().InnerChannel.GetSpecificFile(buildFileId), ref result);
                this.GetProxy().Close();
            }
            else
            {
                // The null-conditional chain keeps the message buildable even if the proxy or its
                // address is missing; GetProxy may create the proxy here just to name it.
                throw new Exception("The service " + this.GetProxy()?.RemoteAddress?.Uri?.ToString() + " could not be accessed!");
            }

            return result;
        }

        /// <summary>
        /// The service stream is handed straight to the caller without buffering, and the proxy is
        /// not closed here.
        /// </summary>
        public Stream GetFileBlob(Guid fileBlobId)
        {
            return this.GetProxy().InnerChannel.GetFileBlob(fileBlobId);
        }

        /// <summary>
        /// Returns the service's own answer; failures throw with the first server error.
        /// </summary>
        public bool IsVersionLatestForProduct(string product, EnvironmentEnum branch, long currentVersion)
        {
            CommunicationResultWrapperOfboolean wcfResult = this.GetProxy().InnerChannel.IsVersionLatestForProduct(product, branch, currentVersion);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                return wcfResult.Result;
            }

        }

        /// <summary>
        /// Credentials are passed through unchanged; an unsuccessful logon throws rather than
        /// returning null.
        /// </summary>
        public LogonUser Logon(string userName, string passWord)
        {
            CommunicationResultWrapperOfLogonUsern_SZ_PX08k wcfResult = this.GetProxy().InnerChannel.Logon(userName, passWord);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                return wcfResult.Result;
            }

        }

        /// <summary>
        /// Both id strings must parse as Guids. The branch sent is not a parameter but is read from
        /// the version file in the executing assembly's directory.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<Guid?> SetDatabaseId(string accountId, string databaseId, string databaseIdPath)
        {
            CommunicationSynchronisationResultWrapper<Guid?> result = new CommunicationSynchronisationResultWrapper<Guid?>();

            GalvotorVersion version = galvotor.Library.OffSiteEnvironment.VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);

            CommunicationSynchronisationResultWrapperOfNullableOfguid5F2dSckg wcfResult = this.GetProxy().InnerChannel.SetDatabaseId(Guid.Parse(accountId), Guid.Parse(databaseId), databaseIdPath, version.Branch);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                // Only the Result is copied into the new wrapper; no other fields of the service
                // wrapper are transferred.
                result.Result = wcfResult.Result;
            }
            return result;
        }

        /// <summary>
        /// Each URL getter makes one call, closes the proxy and throws with the first server error
        /// on failure.
        /// </summary>
        public string GetUrlForgotPassword()
        {
            CommunicationResultWrapperOfstring wcfResult = this.GetProxy().InnerChannel.GetUrlForgotPassword();
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                return wcfResult.Result;
            }
        }

        public string GetUrlLicense()
        {
            CommunicationResultWrapperOfstring wcfResult = this.GetProxy().InnerChannel.GetUrlLicense();
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                return wcfResult.Result;
            }
        }

        public string GetUrlPrivacyPolicy()
        {
            CommunicationResultWrapperOfstring wcfResult = this.GetProxy().InnerChannel.GetUrlPrivacyPolicy();
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                return wcfResult.Result;
            }
        }


        /// <summary>
        /// Returns null without calling the service when the shared cached availability says
        /// offline; the first call may trigger the probe.
        /// </summary>
        public string GetUrlCollectorNews()
        {
            if (IsServiceOnline())
            {
                CommunicationResultWrapperOfstring wcfResult = this.GetProxy().InnerChannel.GetUrlCollectorNews();
                this.GetProxy().Close();

                if (!wcfResult.IsSuccessful)
                {
                    throw new Exception(wcfResult.ErrorList[0]);
                }
                else
                {
                    return wcfResult.Result;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Both ids are parsed with Guid.Parse before the call, so bad input throws FormatException
        /// rather than reaching the service.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<TimeSpan?> RequestSettingsUnlockForAccount(string accountId, string userId)
        {
            CommunicationSynchronisationResultWrapper<TimeSpan?> result = new CommunicationSynchronisationResultWrapper<TimeSpan?>();

            CommunicationSynchronisationResultWrapperOfNullableOfduration5F2dSckg wcfResult = this.GetProxy().InnerChannel.RequestSettingsUnlockForAccount(Guid.Parse(accountId), Guid.Parse(userId));
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                result.Result = wcfResult.Result;
            }

            return result;
        }

        /// <summary>
        /// These three metadata methods differ only in the document type they send; this one sends
        /// Database.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<Boolean> CreateDistributedDocumentMetaDataForDatabaseUpload(string fileNameStored, string fileName, Guid storageKey, string location, string description, string contractId)
        {
            CommunicationSynchronisationResultWrapper<Boolean> result = new CommunicationSynchronisationResultWrapper<bool>();

            DistributedDocumentTypeEnum type = DistributedDocumentTypeEnum.Database;

            CommunicationResultWrapperOfboolean wcfResult = this.GetProxy().InnerChannel.CreateDistributedDocumentMetaDataFromClient(fileNameStored, fileName, storageKey, location, type, description, contractId);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                result.Result = wcfResult.Result;
            }

            return result;
        }

        /// <summary>
        /// Sends InteractiveErrorLogFiles as the document type; all other arguments pass straight
        /// through.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<Boolean> CreateDistributedDocumentMetaDataForLogFilesUpload(string fileNameStored, string fileName, Guid storageKey, string location, string description, string contractId)
        {
            CommunicationSynchronisationResultWrapper<Boolean> result = new CommunicationSynchronisationResultWrapper<bool>();

            DistributedDocumentTypeEnum type = DistributedDocumentTypeEnum.InteractiveErrorLogFiles;

            CommunicationResultWrapperOfboolean wcfResult = this.GetProxy().InnerChannel.CreateDistributedDocumentMetaDataFromClient(fileNameStored, fileName, storageKey, location, type, description, contractId);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                result.Result = wcfResult.Result;
            }

            return result;
        }

        /// <summary>
        /// Sends GalvotorAccontAndContractDatabase as the document type.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<Boolean> CreateDistributedDocumentMetaDataForGalvotorAccountAndContractDatabaseUpload(string fileNameStored, string fileName, Guid storageKey, string location, string description, string contractId)
        {
            CommunicationSynchronisationResultWrapper<Boolean> result = new CommunicationSynchronisationResultWrapper<bool>();

            DistributedDocumentTypeEnum type = DistributedDocumentTypeEnum.GalvotorAccontAndContractDatabase;

            CommunicationResultWrapperOfboolean wcfResult = this.GetProxy().InnerChannel.CreateDistributedDocumentMetaDataFromClient(fileNameStored, fileName, storageKey, location, type, description, contractId);
            this.GetProxy().Close();

            if (!wcfResult.IsSuccessful)
            {
                throw new Exception(wcfResult.ErrorList[0]);
            }
            else
            {
                result.Result = wcfResult.Result;
            }

            return result;
        }

        /// <summary>
        /// Uses the same host lookup and one-time probing as GetSpecificFile, but has no
        /// central-service fallback: if the list is null, empty or no host accepts the file, it
        /// throws.
        /// </summary>
        public string UploadDistributedFile(FileInfo fileToSend, List<HostDefinition> alternateDownloadLocations, EnvironmentEnum branch, Guid fileKey, string fileName)
        {

            if (alternateDownloadLocations != null && alternateDownloadLocations.Any())
            {
                foreach (HostDefinition alternative in alternateDownloadLocations)
                {
                    DownloadServiceConnection origin = alternativeList.Where(w => w.Binding == alternative.Binding && w.Host == alternative.Host && w.Port == alternative.Port).FirstOrDefault();

                    if (origin == null)
                    {
                        origin = new DownloadServiceConnection();
                        origin.Binding = (alternative.Binding);
                        origin.Host = (alternative.Host);
                        origin.Port = (alternative.Port);
                        alternativeList.Add(origin);
                        origin.Proxy = ((ProxyManager.GetDownloadService(false, origin.Host, origin.Port, origin.Binding)));

                        try
                        {
                            galvotor.Library.WcfClientManager.DownloadService.CommunicationResultWrapperOfDateTimeOffset5F2dSckg wcfResultTest = origin.Proxy.InnerChannel.GetServerDateTimeUtc();
                            origin.Proxy.Close();

                            origin.ServiceOnline = wcfResultTest.IsSuccessful;
                        }
                        catch
                        {
                            origin.ServiceOnline = false;
                        }
                    }

                    if (origin.ServiceOnline.HasValue && origin.ServiceOnline.Value)
                    {
                        try
                        {
                            string pdfLink = null;
                            // The file is opened read-only with FileShare.Read, so other readers
                            // may keep it open during the upload, and the using block closes it on
                            // success or failure.
                            using (FileStream pdfStream = new FileStream(fileToSend.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                DateTimeOffset now = DateTimeOffset.UtcNow;
                                // The "o" format gives an ISO 8601 round-trip timestamp, which
                                // serves as the key for encrypting the file key.
                                string key = now.ToString("o");
                                galvotor.Library.WcfClientManager.DownloadService.UploadStreamParameters parameters = new galvotor.Library.WcfClientManager.DownloadService.UploadStreamParameters();
                                parameters.Branch = (int)branch;
                                // The same instant is sent encrypted as HashKey, and its text form
                                // encrypts FileKey, so both values derive from one timestamp.
                                parameters.HashKey = DateTimeCipher.Encrypt(now);
                                parameters.FileKey = StringCipher.Encrypt(fileKey.ToString(), key);
                                parameters.FileName = fileName;
                                parameters.StreamHolder = pdfStream;
                                origin.Proxy.InnerChannel.UploadDistributedFile(parameters);
                                origin.Proxy.Close();

                                pdfLink = origin.Binding + "://" + origin.Host;
                                if (!string.IsNullOrEmpty(origin.Port))
                                {
                                    pdfLink = pdfLink + ":" + origin.Port;
                                }
                                pdfLink = pdfLink + "/Account/GetFile?fileKey=" + fileKey.ToString();
                            }

                            return pdfLink;
                        }
                        catch
                        {
                            // Any failure, including opening the file, marks this host offline for
                            // this instance and moves on to the next host.
                            origin.ServiceOnline = false;
                        }

                    }
                }
            }

            // Reached when no host was usable, which also covers a null or empty list.
            throw new Exception("File could not be uploaded, because service cannot be reached.");
        }
        #endregion
    }
}
