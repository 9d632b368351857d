/*
 * Creates a new instance of the class mapped to the requested type on every call. An instance
 * implementing IIoC also gets a fresh offsite ServiceContext holding the Globals user and the
 * shared logger.
 */
using System;
using galvotor.Common.Objects.IoC;
using galvotor.Library.Logging;

namespace galvotor.OffSite.ApplicationBase.Win {
    public class ResolverClass : galvotor.Common.ApplicationBase.ResolverClass {
        public ResolverClass() {
        }

        public override T GetService<T>() {
            T service = (T)Activator.CreateInstance(InterfaceClassMappings[typeof(T)]);
            
            if (service is IIoC)
                (service as IIoC).ServiceContext = CreateServiceContext<galvotor.OffSite.Objects.ContextInterfaces.ServiceContext>();

            return service;
        }

        private galvotor.OffSite.Objects.ContextInterfaces.IContextInterface CreateServiceContext<T>() where T : galvotor.Common.Objects.ContextInterfaces.IContextInterface, new() {
            galvotor.OffSite.Objects.ContextInterfaces.ServiceContext context = new galvotor.OffSite.Objects.ContextInterfaces.ServiceContext();

            // Read at resolve time, so a service resolved before the user is set gets whatever
            // this field held then.
            context.CurrentUser = Globals.CurrentUser;
            context.Logger = Logger.Instance;

            return context;
        }
    }
}
