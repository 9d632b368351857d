/*
 * An empty class that declares no members, state or behaviour.
 */
namespace galvotor.Library.Orm.TypeInfo
{
    public class CustomFieldTypeEnum
    {
    }
}
