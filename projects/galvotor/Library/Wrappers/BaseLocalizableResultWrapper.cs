/*
 * Gathers localized error and information messages for one result and reports success from the
 * error list alone. Each Add overload wraps its text in the matching message type. The generic
 * overloads take a lambda naming a language item, let LanguageManager turn it into a localized
 * string and then go through the plain overload. The Get methods and IsSuccessful accept lists
 * that were set to null, but the Add methods do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Messages;

namespace galvotor.Library.Wrappers
{
    /// <summary>
    /// Result wrapper whose messages are localized; successful while it holds no error.
    /// </summary>
    [Serializable]
    public class BaseLocalizableResultWrapper : IBaseLocalizableResultWrapper
    {
        private List<ILocalizableErrorMessage> _ErrorList = new List<ILocalizableErrorMessage>();
        private List<ILocalizableInformationMessage> _InformationList = new List<ILocalizableInformationMessage>();

        public bool IsSuccessful
        {
            // For example, one error gives false, and an ErrorList set to null gives true.
            get { return this.ErrorList == null || this.ErrorList.Count == 0; }
        }

        public List<ILocalizableErrorMessage> ErrorList
        {
            get { return _ErrorList; }
            set { _ErrorList = value; }
        }

        public List<ILocalizableInformationMessage> InformationList
        {
            get { return _InformationList; }
            set { _InformationList = value; }
        }

        /// <summary>
        /// The error texts joined one per line, resolved per language when read.
        /// </summary>
        public ILocalizedString GetErrorMessages()
        {
            // The texts go in as an object array, and a null list is joined as an empty sequence
            // rather than throwing.
            return LocalizedString.Join(Environment.NewLine, (this.ErrorList ?? new List<ILocalizableErrorMessage>()).Select(e => (object)e.Text).ToArray());
        }

        /// <summary>
        /// The information texts joined one per line, resolved per language when read.
        /// </summary>
        public ILocalizedString GetInformationMessages()
        {
            return LocalizedString.Join(Environment.NewLine, (this.InformationList ?? new List<ILocalizableInformationMessage>()).Select(e => (object)e.Text).ToArray());
        }

        public void AddInfoMessage(ILocalizedString message)
        {
            // Throws NullReferenceException when InformationList was set to null, unlike the
            // getters.
            this.InformationList.Add(new LocalizableInformationMessage(message));
        }

        public void AddErrorMessage(ILocalizedString message)
        {
            this.ErrorList.Add(new LocalizableErrorMessage(message));
        }

        public void AddSystemErrorMessage(ILocalizedString message)
        {
            // System errors share ErrorList with ordinary errors, so either kind makes
            // IsSuccessful false.
            this.ErrorList.Add(new LocalizableSystemErrorMessage(message));
        }

        public void AddInfoMessage<TLanguageItems>(Expression<Func<TLanguageItems, string>> expr)
            where TLanguageItems : LanguageItemsBase
        {
            // The expression goes to LanguageManager unevaluated, and its result takes the
            // non-generic path above.
            this.AddInfoMessage(LanguageManager.GetLanguageItemTranslation(expr));
        }

        public void AddErrorMessage<TLanguageItems>(Expression<Func<TLanguageItems, string>> expr)
            where TLanguageItems : LanguageItemsBase
        {
            this.AddErrorMessage(LanguageManager.GetLanguageItemTranslation(expr));
        }

        public void AddSystemErrorMessage<TLanguageItems>(Expression<Func<TLanguageItems, string>> expr)
            where TLanguageItems : LanguageItemsBase
        {
            this.AddSystemErrorMessage(LanguageManager.GetLanguageItemTranslation(expr));
        }
    }
}
