namespace galvotor.Library.ConfigItems.Config
{
    /// <summary>
    /// A plugin container with a user-editable Name.
    /// </summary>
    public interface IPluginConfigItemContainerWithName : IPluginConfigItemContainer, IConfigItemContainerWithName
    {
    }
}
