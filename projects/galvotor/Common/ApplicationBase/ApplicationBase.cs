/*
 * Hands a resolver to Resolver.Initialize and falls back to a new ResolverClass when the caller
 * passes null.
 */
using galvotor.Common.Objects.IoC;


namespace galvotor.Common.ApplicationBase {
    public static class ApplicationBase {        
        public static void Initialize<T>(T resolver) where T: IResolver {
            if (resolver != null) {
                Resolver.Initialize(resolver);                
            }
            else {
                // A null argument still leaves Resolver initialized, using the built-in
                // mapping-based resolver.
                Resolver.Initialize(new ResolverClass());
            }            
        }
    }
}
