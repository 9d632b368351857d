/*
 * Serialize reports a version through out; Deserialize takes that version back with the text.
 */
namespace galvotor.Library.Serialization
{
    public interface ISerializedObjectMigrator<T>
    {
        T Deserialize(string serializedObject, int version);

        string Serialize(T subject, out int version);
    }
}
