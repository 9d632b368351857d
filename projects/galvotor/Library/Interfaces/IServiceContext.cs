/*
 * Service context bundles a definition cache manager and a resolver, both settable.
 */
using galvotor.Library.Caching;

namespace galvotor.Library.Interfaces
{
    public interface IServiceContext
    {
        DefinitionCacheManager DefinitionCacheManager { get; set; }

        IResolver Resolver { get; set; }
    }
}
