/*
 * A key-value pair contract: a string key with an untyped object value.
 */
namespace galvotor.Library.BaseObjects
{
    public interface IDictionaryObject
    {
        string Key { get; set; }

        object Value { get; set; }
    }
}
