/*
 * Builds service instances from an interface-to-class map and gives those that implement IIoC a
 * ServiceContext. The plain GetService assigns a fresh context, and the overload then lets a
 * caller-supplied ServiceContext replace it.
 */
using galvotor.Common.Objects.ContextInterfaces;
using galvotor.Common.Objects.IoC;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace galvotor.Common.ApplicationBase
{
    public class ResolverClass : IResolver
    {
        public ResolverClass() {
    
        }
        private Dictionary<Type, Type> interfaceClassMappings = new Dictionary<Type, Type>();
        public Dictionary<Type, Type> InterfaceClassMappings { 
            get {return interfaceClassMappings; }
            set {interfaceClassMappings = value; }
        }

        public virtual void FillFromConfiguration(string configFile) {
        }

        public virtual void FillFromExecutionDir() {
            // This is the folder of the assembly holding this code, which may differ from the
            // process's working directory.
            string execDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Resolver.FillFromDir<IIoC>(execDir);
        }

        IContextInterface createContext<T>() where T : IContextInterface, new()
        {
            return new T();
        }

        public virtual T GetService<T>() {                    
            // An unmapped T throws KeyNotFoundException, and the mapped class needs a public
            // parameterless constructor.
            var service = (T)Activator.CreateInstance(InterfaceClassMappings[typeof(T)]);
            if (service is IIoC) {
                ((IIoC)service).ServiceContext = createContext<ServiceContext>();
            }
            return service;
        }

        public T GetService<T>(IContextInterface[] contexts){
            var service = GetService<T>();
            foreach (var context in contexts){
                // Every matching context overwrites the previous one, so the last non-null
                // ServiceContext in the array wins; with none, the fresh context stays.
                if (context != null && typeof(ServiceContext).IsAssignableFrom(context.GetType())
                    && typeof(IIoC).IsAssignableFrom(typeof(T)))
                {
                  ((IIoC)service).ServiceContext = context;
                }
            }             
            return service;
        }


    }
}
