/*
 * Four work item platforms, each with a LanguageDisplayName label that adds the spaces and casing
 * the member names lack.
 */
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Enums
{
    public enum WorkItemPlatformEnum
    {
        [LanguageDisplayName("Servicedesk")] ServiceDesk,
        [LanguageDisplayName("Development")] Development,
        [LanguageDisplayName("Core development")] CoreDevelopment,
        [LanguageDisplayName("Company internal")] CompanyInternal
    }
}
