/*
 * Two resolver kinds: CollectorPlugin is zero and RegisteredInstanceResolver is one.
 */
namespace galvotor.Library.Enums
{
    public enum ResolverTypeEnum
    {
        CollectorPlugin = 0,
        RegisteredInstanceResolver
    }
}
