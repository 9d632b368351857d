/*
 * Wraps a lazily created WCF language-service proxy and exposes calls to upload files, mark upload
 * files, synchronize translation items and download language packs. Each public method obtains the
 * proxy through GetProxyChannel, which asks ProxyManager for it only while the cached field is
 * null, and then calls the service through InnerChannel. Every method except
 * MarkUploadFilesWithExistingIds closes the proxy once the service call returns. The upload-style
 * methods raise the binding's send timeout to ten minutes first. A service result that reports
 * failure is turned into an exception carrying its first error message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using galvotor.Common.Objects.Communication;
using galvotor.Library.Converters;
using galvotor.Library.Language.Objects;
using galvotor.Library.WcfClientManager;
using galvotor.Library.WcfClientManager.LanguageService;

namespace galvotor.Library.WCFClients
{
    using Language = galvotor.Library.Language.Objects.Language;

    public class LanguageClient
    {
        #region Internal Fields

        /// <summary>
        /// Cached proxy shared by every method. It stays null until the first GetProxyChannel call
        /// and is never reset afterwards.
        /// </summary>
        private ProxyBase<ILanguageService> _languageProxy;
        #endregion Internal Fields

        #region Public Constructors

        /// <summary>
        /// Instantiates a new instance of LanguageClient
        /// </summary>
        public LanguageClient()
        {
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Returns the current proxy channel hosted by ProxyManager. Requests the channel on first use
        /// </summary>
        /// <returns></returns>
        private ProxyBase<ILanguageService> GetProxyChannel()
        {
            // The proxy is created lazily, so constructing a LanguageClient opens no connection.
            if (_languageProxy == null)
            {
                _languageProxy = ProxyManager.GetLanguageService(true, null, null, null);
            }
            return _languageProxy;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Closes the proxy
        /// </summary>
        public void Close()
        {
            // This check keeps Close from requesting a channel just to close it when no call has
            // been made yet.
            if (_languageProxy != null)
            {
                GetProxyChannel().Close();
            }
        }

        public void UploadLanguageAsStream(string branch, string version, string LanguageFilePath)
        {
            // The timeout is set on the endpoint's binding before the arguments are validated, so
            // it changes even when validation then throws.
            GetProxyChannel().ChannelFactory.Endpoint.Binding.SendTimeout = TimeSpan.FromMinutes(10);

            // Throws ArgumentException if any of the three arguments is null or empty.
            if (string.IsNullOrEmpty(branch) || string.IsNullOrEmpty(version) || string.IsNullOrEmpty(LanguageFilePath))
            {
                throw new ArgumentException("Branch and version cannot be blank");
            }

            // Only the file name is sent, without its directory; for example "C:\packs\de.xml"
            // becomes "de.xml".
            string fileName = Path.GetFileName(LanguageFilePath);
            // FileMode.Open throws if the file does not exist. The stream stays open through the
            // service call and the proxy close, and is disposed when the using block ends.
            using (FileStream fs = new FileStream(LanguageFilePath, FileMode.Open))
            {
                UploadStreamParameters param = new UploadStreamParameters();
                param.Branch = branch;
                param.Version = version;
                param.LanguageFile = fileName;
                param.StreamHolder = fs;

                var proxyChannel = GetProxyChannel().InnerChannel;
                proxyChannel.UploadStream(param);
                GetProxyChannel().Close();
            }
        }

        public void HandleFullUploadedBuildFile(Stream buildFile)
        {
            GetProxyChannel().ChannelFactory.Endpoint.Binding.SendTimeout = TimeSpan.FromMinutes(10);

            var proxyChannel = GetProxyChannel().InnerChannel;
            // Rewinds the stream so it is sent from its start even if the caller has already read
            // or written it; this requires a seekable stream.
            buildFile.Position = 0;
            proxyChannel.HandleFullUploadBuildFile(buildFile);
            GetProxyChannel().Close();
        }

        public void HandleUploadedBuildFile(string branch, string version, bool publish, Stream buildFile)
        {
            GetProxyChannel().ChannelFactory.Endpoint.Binding.SendTimeout = TimeSpan.FromMinutes(10);

            if (string.IsNullOrEmpty(branch) || string.IsNullOrEmpty(version))
            {
                throw new ArgumentException("Branch and version cannot be blank");
            }
            try
            {
                UploadBuildFileParameters param = new UploadBuildFileParameters();
                param.Branch = branch;
                param.Version = version;
                param.Publish = publish;
                param.StreamHolder = buildFile;
                // Rewinds the stream for the same reason as in HandleFullUploadedBuildFile.
                param.StreamHolder.Position = 0;

                var proxyChannel = GetProxyChannel().InnerChannel;
                proxyChannel.HandleUploadedBuildFile(param);
                GetProxyChannel().Close();
            }
            catch (Exception ex)
            {
                // Writes the full exception to the console, then rethrows it with its original
                // stack trace.
                Console.WriteLine("Error: " + ex.ToString());
                throw;
            }
        }

        public string MarkUploadFilesWithExistingIds(string buildUploadFiles)
        {
            GetProxyChannel().ChannelFactory.Endpoint.Binding.SendTimeout = TimeSpan.FromMinutes(10);

            var proxyChannel = GetProxyChannel().InnerChannel;
            // Returns the service's string unchanged and leaves the proxy open.
            return proxyChannel.MarkUploadFilesWithExistingIds(buildUploadFiles);
        }

        public void UploadPluginConfigItemAsStream(string branch, string version, string pluginConfigItemFile)
        {
            GetProxyChannel().ChannelFactory.Endpoint.Binding.SendTimeout = TimeSpan.FromMinutes(10);

            if (string.IsNullOrEmpty(branch) || string.IsNullOrEmpty(version) || string.IsNullOrEmpty(pluginConfigItemFile))
            {
                throw new ArgumentException("Branch and version cannot be blank");
            }

            string fileName = Path.GetFileName(pluginConfigItemFile);
            // The file is opened the same way as in UploadLanguageAsStream and is disposed after
            // the proxy is closed.
            using (FileStream fs = new FileStream(pluginConfigItemFile, FileMode.Open))
            {
                UploadPluginConfigItemStreamParameters param = new UploadPluginConfigItemStreamParameters();
                param.Branch = branch;
                param.Version = version;
                param.StreamHolder = fs;

                var proxyChannel = GetProxyChannel().InnerChannel;
                proxyChannel.UploadPluginConfigItemStream(param);
                GetProxyChannel().Close();
            }
        }

        public List<Language> GetAvailableLanguages()
        {
            var proxyChannel = GetProxyChannel().InnerChannel;
            var result = proxyChannel.GetAvailableLanguages();
            GetProxyChannel().Close();

            if (!result.IsSuccessful)
            {
                // Only the first entry of ErrorList becomes the exception message.
                throw new Exception(result.ErrorList[0]);
            }

            // The JSON round trip converts the service's result objects into the library's
            // Language type by matching property names.
            return JsonConverter.DeserializeObject<List<Language>>(JsonConverter.SerializeObject(result.Result));
        }

        public CommunicationResultWrapper<List<TranslationItem>> SynchLanguageItemsForLanguage(
            string languageCode, DateTimeOffset? timeStamp)
        {
            // Fallback start time used when no timestamp is given: 1 January 2000, 01:01:01 UTC.
            DateTimeOffset dto = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
            if (timeStamp.HasValue)
            {
                dto = timeStamp.Value;
            }

            var proxyChannel = GetProxyChannel().InnerChannel;
            var result = proxyChannel.SynchLanguageItemsForLanguage(languageCode, dto);
            GetProxyChannel().Close();

            if (!result.IsSuccessful)
            {
                throw new Exception(result.ErrorList[0]);
            }

            // The whole wrapper is serialized and then deserialized into the library's generic
            // wrapper type, so the success flag and error list are carried over together with the
            // items.
            var wrapperJson = JsonConverter.SerializeObject(result);

            return JsonConverter.DeserializeObject<CommunicationResultWrapper<List<TranslationItem>>>(wrapperJson);
        }

        public Stream GetSelectedLanguagePack(Guid languagePackOid)
        {
            var proxyChannel = GetProxyChannel().InnerChannel;
            var response = proxyChannel.GetSelectedLanguagePack(languagePackOid);
            // The proxy is closed before the returned stream is handed to the caller, who then
            // owns that stream.
            GetProxyChannel().Close();
            return response;
        }

        #endregion Public Methods
    }
}
