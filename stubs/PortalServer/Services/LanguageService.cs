// Stand-in of the vendor's portal: its language service (ILanguageService of galvotor.dll). Only the
// texts of a language have a caller; the uploads of the build tools throw NotSupportedException.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using PortalServer.Store;
using Lang = galvotor.Library.WcfClientManager.LanguageService;

namespace PortalServer.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue, IncludeExceptionDetailInFaults = true)]
    public class LanguageService : Lang.ILanguageService
    {
        readonly PortalStore store;

        public LanguageService(PortalStore store)
        {
            this.store = store;
        }

        /// <summary>The texts of the language changed after the time stamp; LastServerTimeStamp is the
        /// newest change of the language's texts.</summary>
        public Lang.CommunicationResultWrapperOfArrayOfTranslationItem SynchLanguageItemsForLanguage(string languageCode, DateTimeOffset timeStamp)
        {
            lock (store)
            {
                TextRecord[] texts = store.State.Texts.Where(t => string.Equals(t.LanguageCode, languageCode, StringComparison.OrdinalIgnoreCase)).ToArray();
                if (texts.Length == 0)
                {
                    return Reply.Fail<Lang.CommunicationResultWrapperOfArrayOfTranslationItem>("Unknown language " + languageCode);
                }
                var reply = Reply.Ok<Lang.CommunicationResultWrapperOfArrayOfTranslationItem>(texts.Where(t => t.ServerTimeStamp > timeStamp).Select(t => t.Item).ToList());
                reply.LastServerTimeStamp = texts.Max(t => t.ServerTimeStamp);
                return reply;
            }
        }

        public void UploadStream(Lang.UploadStreamParameters request) { throw SystemService.NotCalled(); }
        public void HandleFullUploadBuildFile(Stream buildFile) { throw SystemService.NotCalled(); }
        public void HandleUploadedBuildFile(Lang.UploadBuildFileParameters request) { throw SystemService.NotCalled(); }
        public string MarkUploadFilesWithExistingIds(string buildUploadFiles) { throw SystemService.NotCalled(); }
        public void UploadPluginConfigItemStream(Lang.UploadPluginConfigItemStreamParameters request) { throw SystemService.NotCalled(); }
        public Lang.CommunicationResultWrapperOfArrayOfLanguage GetAvailableLanguages() { throw SystemService.NotCalled(); }
        public Stream GetSelectedLanguagePack(Guid languagePackOid) { throw SystemService.NotCalled(); }
    }
}
