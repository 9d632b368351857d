/*
 * Single-field selection object holding a Template string, with LanguageDisplayName captions on
 * the class and the property and the OrmTypeInfo attribute on the class.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.OffSite.Objects.Templates {
    [LanguageDisplayName( "Template selection" )]
    [OrmTypeInfo]
    public class TemplateSelectionObject
    {
        #region Properties

        [LanguageDisplayName( "Template" )]
        public string Template { get => template; set => template = value; }

        #endregion

        #region Fields

        private string template;

        #endregion
    }
}
