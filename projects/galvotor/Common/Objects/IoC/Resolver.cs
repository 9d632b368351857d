using galvotor.Common.Objects.ContextInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace galvotor.Common.Objects.IoC
{
    /// <summary>
    /// Manager to resolve IoCInterfaces/Services.
    /// 
    /// Handles Importing of Resolver-Configurations and deal with IoCContextJacket-Injection.
    /// </summary>
    public static class Resolver
    {
        /// <summary>
        /// Our own interfaces to implement.
        /// </summary>
        private static List<Type> _myInterfaces = null;
        /// <summary>
        /// Private Variable for the IResolver-Interface
        /// </summary>
        private static IResolver _resolver = null;
        /// <summary>
        /// Marks that a directory search is currently running, so that no second search is started at the same time.
        /// </summary>
        private static bool _fillFromDirRunning = false;

        /// <summary>
        /// Initializes the Resolver with a Specified Resolver
        /// </summary>
        /// <typeparam name="T">The resolver to use.</typeparam>
        public static void Initialize<T>() where T : IResolver
        {

            // T must have a public parameterless constructor, or Activator throws.
            Initialize(Activator.CreateInstance<T>());
        }

        /// <summary>
        /// Initializes the Resolver with a specified Resolver.
        /// </summary>
        /// <param name="resolver">The resolver to use.</param>
        /// <exception cref="Exception">Gets thrown, if the parameter is null, or if the resolver is already initialized and the parameter is not of the same type as the current resolver.</exception>
        public static void Initialize(IResolver resolver)
        {
            // Calling again with a resolver of the same type is allowed and replaces the current
            // instance. A different type or null throws.
            if ((_resolver != null && resolver != null && resolver.GetType() != _resolver.GetType()) || // already set, but another resolver is sent as param?
                (resolver == null) // ... or just set as null?
                )
            {
                throw new Exception("You may not Initialize it more than once!");
            }

            _resolver = resolver;
            // Mappings live on the resolver, so a fresh resolver starts without the mappings of
            // the previous one.
            _myInterfaces = new List<Type>();
        }

        /// <summary>
        /// Lookups all dll files in the given directory, scans all types for each dll.
        /// Later we check if Type `T` is assignable from our interface, so that only interfaces get stored that inherit `T`, which
        /// are not yet found and stored.
        /// 
        /// Example calling this function, that will register every interface in the project that inherits the given Interface-Type ("IIoC")
        /// 
        /// ``` csharp
        ///     Resolver.FillFromDir<IIoC>(AppContext.BaseDirectory);
        /// ``` csharp
        /// </summary>
        /// <typeparam name="T">Upper-Interface-Type that each interface must have to register.</typeparam>
        /// <param name="directory">Directory to check for *.dll files.</param>
        public static void FillFromDir<T>(string directory) where T : IIoC
        {
            // A call that arrives while a search is running waits for it to finish and then
            // returns without scanning its own directory, so it relies on the other call's
            // results.
            if (_fillFromDirRunning)
            {
                while (_fillFromDirRunning)
                {
                    Thread.Sleep(100);
                }
                return;
            }

            _fillFromDirRunning = true;

            // EnumerateFiles is lazy, so the directory tree is walked once for each of the two
            // passes below.
            var assemblyfiles = System.IO.Directory.EnumerateFiles(directory, "*.dll", System.IO.SearchOption.AllDirectories); // actual Directory-Search


            // All interfaces are collected from every file before any class is matched, so a class
            // can be mapped to an interface declared in a different library.
            List<Type> myInterfaces = new List<Type>();
            foreach (var item in assemblyfiles)
            {
                // sorts out the only interfaces (That should be defined by the iOCInterface)
                try
                {
                    // A file that cannot be loaded or whose types cannot be read is skipped
                    // silently, in both passes.
                    var assembly = Assembly.LoadFrom(item);
                    foreach (var type in assembly.GetTypes())
                    {
                        // IsAssignableFrom is true for T itself, so T lands in this list too; it
                        // is filtered out again when classes are matched.
                        if (type.IsInterface && typeof(T).IsAssignableFrom(type))
                        {
                            myInterfaces.Add(type);
                        }
                    }
                }
                catch (Exception) { }
            }


            // We start again (as we now know which interfaces we are searching for)
            foreach (var item in assemblyfiles)
            {
                try
                {
                    // the Only classes left in our assembly, but not the Interfacetype (not T) itself!
                    var assemblyclasses = Assembly.LoadFrom(item).GetTypes().Where(x => x.IsInterface == false);
                    foreach (var classtype in assemblyclasses)
                    {
                        // Check if the class even is assignable from any type (Again, each interface needs to have it's dedicated class.)
                        foreach (var iface in myInterfaces)
                        {
                            // Interfaces are checked in the order they were found, and the break
                            // after the first match means each class is mapped to at most one
                            // interface.
                            if (iface != typeof(T) && iface.IsAssignableFrom(classtype))
                            {
                                // No internal add or set function to make it way easier to read later on?
                                if (_resolver.InterfaceClassMappings.ContainsKey(iface))
                                {
                                    // Main reason for this: Makes it a lot easier to debug anything for this lib.
                                    break;
                                }
                                else
                                {
                                    // The first class found for an interface wins. An interface
                                    // already mapped, by an earlier call or by the resolver
                                    // itself, is never overwritten.
                                    _resolver.InterfaceClassMappings.Add(iface, classtype);
                                    break;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
                catch (Exception) { }
            }

            // Release the one time function (incase it may be re-called to add more types later on.)
            _fillFromDirRunning = false;
        }
        /// <summary>
        /// Throws the `FillFromExecutionDir`-call to our private manager.
        /// </summary>
        public static void FillFromExecutionDir() => _resolver.FillFromExecutionDir();
        /// <summary>
        /// Throws the `FillFromConfiguration`-call to our private manager.
        /// </summary>
        public static void FillFromConfiguration(string configFile) => _resolver.FillFromConfiguration(configFile);

        /// <summary>
        /// Returns an interface, of which it's class-derived type was found with the `FillFromX`-methods.
        /// </summary>
        /// <typeparam name="T">Type of the interface to find.</typeparam>
        /// <returns></returns>
        public static T GetService<T>() => _resolver.GetService<T>();

        /// <summary>
        /// Returns an interface, of which it's class-derived type was found with the `FillFromX`-methods. Passes the Contextual information as `ContextJacket`-Object.
        /// 
        /// For it to work, the Class may make use of the static galvotor lib to simplify the usage of this method:
        /// 
        /// ``` csharp
        ///     // ... class def...
        ///     public ServiceContext SCTX { set; }
        /// ``` csharp
        /// </summary>
        /// <remarks>Needs the interface to implement the variant of `IIoC`.</remarks>
        /// <typeparam name="T">Type of the interface to find.</typeparam>
        /// <param name="contexts">Array of all available, nullable contexts.</param>
        /// <returns></returns>
        public static T GetService<T>(IContextInterface[] contexts)
        {
            // The resolver also receives the contexts. The injection below runs afterwards and may
            // overwrite whatever it set.
            T value = _resolver.GetService<T>(contexts);
            // With null or an empty array, the instance is returned as the resolver built it.
            if (contexts != null && contexts.Length != 0)
            {
                Type type = typeof(T);
                foreach (IContextInterface context in contexts)
                {
                    if (context != null)
                    {
                        Type contextType = context.GetType();
                        // Properties are read from the requested type T, not from the concrete
                        // class, so only properties declared on T are filled.
                        PropertyInfo[] properties = type.GetProperties();
                        foreach (PropertyInfo property in properties)
                        {
                            // Only an exact type match counts. A property typed as a base class or
                            // interface of the context is not filled.
                            if (property.PropertyType == contextType)
                            {
                                // If several contexts share a type, the last one in the array is
                                // the value that remains.
                                property.SetValue(value, context);
                            }
                        }
                    }
                }
            }
            return value;
        }
    }
}
