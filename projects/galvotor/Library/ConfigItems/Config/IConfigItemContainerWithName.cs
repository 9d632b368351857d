/*
 * Adds a name, held as a string config item, to a container.
 */
namespace galvotor.Library.ConfigItems.Config
{
    public interface IConfigItemContainerWithName : IConfigItemContainer
    {
        ConfigItemBase<string> Name { get; set; }
    }
}
