/*
 * Loads a LanguagePack for a language code, using language and system clients that the caller
 * supplies on each call.
 */
using galvotor.Common.Objects.IoC;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.WCFClients;
using galvotor.Common.WCFClients;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Language
{
    public interface ILanguageService : IIoC
    {
        LanguagePack GetLanguage(LanguageClient languageClient, SystemClient systemClient, string languageCode);
    }
}
