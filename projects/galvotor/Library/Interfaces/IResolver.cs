/*
 * Resolver contract: registers types as singletons or as mappings with optional constructor
 * arguments, and hands out instances. It builds CommunicationMessage objects from lambda
 * expressions over a service type, parses one from a string and executes one into an out result.
 * Two concurrent dictionaries map string names to types, and lookup by type name can take a
 * resolver type and content.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using galvotor.Library.Enums;
using galvotor.Library.Messages;

namespace galvotor.Library.Interfaces
{
    public interface IResolver
    {
        IAuthenticationService AuthenticationService { get; set; }

        ConcurrentDictionary<string, Type> Types { get; set; }

        ConcurrentDictionary<string, Type> ShortHandTypes { get; set; }

        string GetTypeNameFromType(Type type);

        void AddResolveTypeSingleton<T>(T singleton);

        void AddResolveTypeSingleton<T>(Type type, T singleton);

        /// <summary>
        /// The constraint X : T makes the compiler reject a mapping whose target does not derive
        /// from or implement the source type.
        /// </summary>
        void AddResolveType<T, X>(object[] instantiationObjects = null) where X : T;

        void AddResolveType(Type source, Type resolvedTo, object[] instantiationObjects = null);

        /// <summary>
        /// Func overloads take expressions that return a value and Action overloads take ones that
        /// return nothing; either can take an original message.
        /// </summary>
        CommunicationMessage BuildMessage<T, Z>(Expression<Func<T, Z>> action,
            CommunicationMessage originalMessage = null);

        CommunicationMessage BuildMessage<T>(Expression<Action<T>> action,
            CommunicationMessage originalMessage = null);

        CommunicationMessage BuildMessageWithoutTypeReduction<T, Z>(Expression<Func<T, Z>> action,
            CommunicationMessage originalMessage = null);

        CommunicationMessage BuildMessageWithoutTypeReduction<T>(Expression<Action<T>> action,
            CommunicationMessage originalMessage = null);

        void Execute(CommunicationMessage message, out object result);

        CommunicationMessage ResolveStringToMessage(string source);

        T GetInstance<T>();

        T TryGetInstance<T>();

        object GetInstance(string typeFullName, ResolverTypeEnum? resolverType, string resolverContent,
            bool useTryGet = false);

        IList<IInstanceResolver> InstanceResolvers { get; set; }

        void AddInstanceResolver(IInstanceResolver resolver);
    }
}
