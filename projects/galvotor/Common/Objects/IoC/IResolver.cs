using galvotor.Common.Objects.ContextInterfaces;
using System;
using System.Collections.Generic;

namespace galvotor.Common.Objects.IoC
{
    /// <summary>
    /// The required class in the back to Resolve datas. 
    /// Used for the static interface access for all quick access functions.
    /// </summary>
    public interface IResolver
    {
        /// <summary>
        /// Dictionary of Class and Types, used by the child to store the Ioc-Mapping from whatever dictionary is correct.
        /// </summary>
        Dictionary<Type, Type> InterfaceClassMappings { get; set; }
        /// <summary>
        /// Searches and fills all the Interface/Class-Pairs from the executing directory
        /// </summary>
        void FillFromExecutionDir();

        /// <summary>
        /// Tries to find a first suitable class that implements the upper IIoC interface and fills it by checking
        /// for the method `Register` in the class (may not have arguments and must be static)
        /// </summary>
        /// <param name="configFile">Configuration file to import.</param>
        void FillFromConfiguration(string configFile);
        /// <summary>
        /// Tries to find the class based from the mapping, an returns an new instance of it.
        /// </summary>
        /// <typeparam name="T">Interface that class implements</typeparam>
        /// <returns></returns>
        T GetService<T>();

        /// <summary>
        /// Tries to find the class based from the mapping, an returns an new instance of it.
        /// </summary>
        /// <typeparam name="T">Interface that class implements</typeparam>
        /// <param name="contexts">Context-interfaces to hand to the class.</param>
        /// <returns></returns>
        T GetService<T>(IContextInterface[] contexts);
    }
}
