/*
 * Keeps a locally stored language pack in step with the server and returns it. GetLanguage loads
 * the pack through LanguageManager and asks the server for translation items changed since the
 * pack's last server timestamp. It merges those items into the pack and, when any arrived, stores
 * the new timestamp and saves the pack back. If the service is offline, the call fails or nothing
 * has changed, the pack is returned as loaded.
 */
using galvotor.OffSite.ServiceLayer.Interfaces.Language;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.Library.Language.Objects;
using galvotor.Library.WCFClients;
using galvotor.Common.WCFClients;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.IoC;
using System.Collections.Generic;
using galvotor.Library.Language;
using System.Linq;

namespace galvotor.OffSite.ServiceLayer.Language {
    public class LanguageService : BaseService, ILanguageService, IIoC {
        public LanguageService() {
        }

        public LanguagePack GetLanguage(LanguageClient languageClient, SystemClient systemClient, string languageCode) {
            var pack = LanguageManager.GetLanguagePack(languageCode);

            // A pack without items gets an empty list so the merge below can search it and add to
            // it.
            if(pack.TranslationItems == null) { pack.TranslationItems = new List<TranslationItem>(); }
            CommunicationResultWrapper<List<TranslationItem>> translationItemResult = null;
            List<TranslationItem> serverTranslationItems = new List<TranslationItem>();
            // Any exception while checking the service or fetching leaves serverTranslationItems
            // empty, so the method falls back to the local pack without reporting the error.
            try {
                if(systemClient.IsServiceOnline(false)) {
                    translationItemResult = languageClient.SynchLanguageItemsForLanguage(languageCode, pack.LastServerTimeStamp);
                    if(translationItemResult.IsSuccessful) {
                        serverTranslationItems = translationItemResult.Result;
                    }
                }
            } catch { }

            if(serverTranslationItems != null && serverTranslationItems.Any()) {
                serverTranslationItems.ForEach(translationItem => {
                    // Items are matched on MemberClassName together with MemberName, and the first
                    // local match is used.
                    var translationItem2 = pack.TranslationItems.Where(curTranslationItem => curTranslationItem.MemberClassName == translationItem.MemberClassName && curTranslationItem.MemberName == translationItem.MemberName).FirstOrDefault();
                    // An item new to the pack is added with only its non-deleted attributes.
                    if(translationItem2 == null && !translationItem.IsDeleted) {
                        translationItem2 = new TranslationItem() {
                            MemberClassName = translationItem.MemberClassName,
                            MemberName = translationItem.MemberName,
                            MemberAttribute = new List<MemberAttribute>()
                        };
                        translationItem.MemberAttribute.ForEach(attribute => {
                            if(!attribute.IsDeleted) {
                                translationItem2.MemberAttribute.Add(new MemberAttribute() {
                                    LanguageAttributeType = attribute.LanguageAttributeType,
                                    MemberText = attribute.MemberText
                                });
                            }
                        });
                        pack.TranslationItems.Add(translationItem2);
                    } else if(translationItem.IsDeleted) {
                        pack.TranslationItems.Remove(translationItem2);
                    } else {
                        // For an existing item, attributes are matched by LanguageAttributeType.
                        // For example, local text "A" and server text "B" of the same type ends as
                        // "B", a deleted server attribute removes the local one, and a type the
                        // item lacks is appended.
                        translationItem.MemberAttribute.ForEach(memberAttribute => {
                            var memberAttribute2 = translationItem2.MemberAttribute.Where(curMemberAttribute => curMemberAttribute.LanguageAttributeType == memberAttribute.LanguageAttributeType).FirstOrDefault();
                            if(memberAttribute.IsDeleted) {
                                if(memberAttribute2 != null) {
                                    translationItem2.MemberAttribute.Remove(memberAttribute2);
                                }
                            } else {
                                if(memberAttribute2 == null) {
                                    translationItem2.MemberAttribute.Add(new MemberAttribute() {
                                        LanguageAttributeType = memberAttribute.LanguageAttributeType,
                                        MemberText = memberAttribute.MemberText
                                    });
                                } else {
                                    if(memberAttribute2.MemberText != memberAttribute.MemberText) {
                                        memberAttribute2.MemberText = memberAttribute.MemberText;
                                    }
                                }
                            }
                        });
                    }
                });
                // The timestamp moves forward only after a successful fetch, so a failed call
                // leaves the next request covering the same changes; the pack is saved only when
                // the server sent items.
                if(translationItemResult != null && translationItemResult.IsSuccessful) {
                    pack.LastServerTimeStamp = translationItemResult.LastServerTimeStamp;
                }
                LanguageManager.SaveLanguagePack(languageCode, pack);
            }

            return pack;
        }
    }
}
