/*
 * Adds a strongly typed Value alongside the untyped GetValue and SetValue of IConfigItem.
 */
namespace galvotor.Library.ConfigItems.Config
{
    public interface IConfigItem<TValue> : IConfigItem, ISortable
    {
        TValue Value { get; set; }
    }
}
