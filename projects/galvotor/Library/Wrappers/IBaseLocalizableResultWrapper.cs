/*
 * Localizable result contract: error and information lists of localizable messages, a read-only
 * success flag, joined messages as ILocalizedString, and add methods taking either a localized
 * string or an expression.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using galvotor.Library.Language.Objects;
using galvotor.Library.Messages;

namespace galvotor.Library.Wrappers
{
    public interface IBaseLocalizableResultWrapper
    {
        bool IsSuccessful { get; }

        List<ILocalizableErrorMessage> ErrorList { get; set; }

        List<ILocalizableInformationMessage> InformationList { get; set; }

        ILocalizedString GetErrorMessages();

        ILocalizedString GetInformationMessages();

        void AddInfoMessage(ILocalizedString message);

        void AddErrorMessage(ILocalizedString message);

        void AddSystemErrorMessage(ILocalizedString message);

        /// <summary>
        /// Generic overloads take an expression over a LanguageItemsBase subclass that returns a
        /// string, such as x =&gt; x.SomeItem; the constraint rejects other types at compile time.
        /// </summary>
        void AddInfoMessage<TLanguageItems>(Expression<Func<TLanguageItems, string>> expr)
            where TLanguageItems : LanguageItemsBase;

        void AddErrorMessage<TLanguageItems>(Expression<Func<TLanguageItems, string>> expr)
            where TLanguageItems : LanguageItemsBase;

        void AddSystemErrorMessage<TLanguageItems>(Expression<Func<TLanguageItems, string>> expr)
            where TLanguageItems : LanguageItemsBase;
    }
}
