/*
 * Holds localized text for a fixed set of labels. Each string property carries a LanguageItem
 * attribute whose key matches the property name.
 */
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm;
namespace galvotor.OffSite.Objects
{
    public class LanguageItems : LanguageItemsBase
    {
        #region Constructors
 

        public LanguageItems()
        {
        }

        #endregion
        /// <summary>
        /// Every property follows the same pattern: a private field behind a plain getter and
        /// setter, with no defaults, so each value is null until assigned.
        /// </summary>
        private string _General;

        /// <summary>
        /// The key is a separate literal, so renaming the property does not change the key it is
        /// tied to.
        /// </summary>
        [LanguageItem("General")]
        public string General
        {
            get { return this._General; }
            set { this._General = value; }
        }
      
        private string _Import;

        [LanguageItem("Import")]
        public string Import
        {
            get { return this._Import; }
            set { this._Import = value; }
        }
         

        private string _Validation;

        [LanguageItem("Validation")]
        public string Validation
        {
            get { return this._Validation; }
            set { this._Validation = value; }
        }

        private string _Documents;

        [LanguageItem("Documents")]
        public string Documents
        {
            get { return this._Documents; }
            set { this._Documents = value; }
        }

        private string _Advanced;

        [LanguageItem("Advanced")]
        public string Advanced
        {
            get { return this._Advanced; }
            set { this._Advanced = value; }
        }
    }
}
