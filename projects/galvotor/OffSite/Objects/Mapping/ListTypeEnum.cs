/*
 * Two list kinds; CodeList is 0, so an unset field reads CodeList.
 */
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.Mapping
{
    [PublicAPI]
    public enum ListTypeEnum
    {
        CodeList,
        ManagedList
    }
}
