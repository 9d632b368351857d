/*
 * Creates a resolver of type T through its parameterless constructor, passes it to the common
 * Initialize, then calls Resolver.FillFromExecutionDir.
 */
using galvotor.Common.Objects.IoC;

namespace galvotor.OffSite.ApplicationBase.Win {
    public class ApplicationBase<T> where T : IResolver {
        private T _resolver;

        public ApplicationBase() {
            _resolver = System.Activator.CreateInstance<T>();

            galvotor.Common.ApplicationBase.ApplicationBase.Initialize<T>(_resolver);

            Resolver.FillFromExecutionDir();
        }
    }
}
