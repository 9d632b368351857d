/*
 * Two workflow kinds; System has value 0, so it is the default.
 */
namespace galvotor.OffSite.Objects.OffSite.Enums
{
    public enum OffSiteWorkflowTypeEnum
    {
        System,
        Custom
    }
}
