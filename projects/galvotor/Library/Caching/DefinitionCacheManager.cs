namespace galvotor.Library.Caching
{
    /// <summary>
    /// Cache of definitions that a service context hands to its services. Only the web
    /// controllers, which stay out of the build, stored data in it.
    /// </summary>
    public class DefinitionCacheManager
    {
    }
}
