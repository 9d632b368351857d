namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    /// <summary>
    /// A field of an outer query that an action's query refers to ahead (see
    /// PluginWorkflow.PostfixFragments).
    /// </summary>
    public interface IForwardReference
    {
    }
}
