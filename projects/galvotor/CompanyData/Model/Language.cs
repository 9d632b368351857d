/*
 * Describes a language record: a code marked as primary key and a description, each a plain
 * property with display attributes.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Uses entity name "ImportLanguage" with IsPersistent false and display group General, the
    /// same settings as Journal.
    /// </summary>
    [LanguageDescription("Language")]
    [LanguageDisplayName("Languages")]
    [Entity("ImportLanguage", IsPersistent = false, DisplayGroup = "General")]
    public class Language : CompanyTableBase
    {
        public Language() { }

        private string _Code;
        [LanguageDescription("This field identifies a language")]
        [SystemField]
        [PrimaryKey]
        [LanguageDisplayName("Language code")]
        public override string Code { get => _Code; set => _Code = value; }

        private string _Description;
        [LanguageDescription("Description of a language")]
        [LanguageDisplayName("Language description")]
        [SystemField]
        public virtual string Description { get => _Description; set => _Description = value; }


    }
}
