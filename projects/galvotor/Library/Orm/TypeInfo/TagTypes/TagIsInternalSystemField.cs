/*
 * Empty class with no members, so only its type identity can matter.
 */
namespace galvotor.Library.Orm.TypeInfo.TagTypes
{
    public class TagIsInternalSystemField
    {
    }
}
