/*
 * Exception that carries the fields missing from an import configuration plus a localized message,
 * which MessageForMissingFields builds from those fields unless a message is passed in. Message
 * renders the text in LanguageSetter.GlobalLanguageCode on every read, while LocalizedMessage
 * returns it unrendered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.OffSite.Objects.PluginManager {
    public class MissingImportFieldException : Exception {
        #region Constructors

        /// <summary>
        /// A null list makes Select throw ArgumentNullException while the message is being built.
        /// </summary>
        public MissingImportFieldException( IList<IField> missingImportFields ) {
            this.missingImportFields = missingImportFields;
            this.message = MissingImportFieldException.MessageForMissingFields( this.missingImportFields );
        }

        /// <summary>
        /// Neither argument is checked here; a null message makes any later read of Message throw
        /// NullReferenceException.
        /// </summary>
        public MissingImportFieldException( ILocalizedString message, IList<IField> missingImportFields ) {
            this.missingImportFields = missingImportFields;
            this.message = message;
        }

        #endregion


        #region Methods

        #endregion

        #region Properties

        public override string Message => message.GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode);
        public ILocalizedString LocalizedMessage => message;

        public virtual IList<IField> MissingImportFields => missingImportFields;

        /// <summary>
        /// Example: fields displayed as Code and Amount give the heading, then a blank line, then
        /// Code and Amount on separate lines.
        /// </summary>
        public static ILocalizedString MessageForMissingFields( IList<IField> missingImportFields ) {
            // Slot one takes the heading, slot two the extra NewLine and slot three the joined names.
            return LocalizedString.Format("{0}" + Environment.NewLine + "{1}{2}",new LocalizedString<LanguageItems>(item => item.MissingImportFieldExceptionMessageForMissingFields),Environment.NewLine, LocalizedString.Join( Environment.NewLine, missingImportFields.Select( item => item.DisplayName ).ToArray() ) );
        }

        #endregion

        #region Fields

        private readonly IList<IField> missingImportFields;
        private readonly ILocalizedString message;

        #endregion
    }
}
