/*
 * Lists Default, Override and Merge; Default is 0, so an uninitialized field reads Default.
 */
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    [PublicAPI]
    public enum DbDataQueryTypeEnum
    {
        Default,
        Override,
        Merge
    }
}
