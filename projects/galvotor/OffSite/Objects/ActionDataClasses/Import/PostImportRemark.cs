using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    /// <summary>
    /// Free-text remark attached after an import, kept as a string summary.
    /// </summary>
    [LanguageDisplayName("Remark")]
    [LanguageDescription("Post Import Remark")]
    public class PostImportRemark : ActionDataHolder<ActionDataSummary<string>> { }
}
