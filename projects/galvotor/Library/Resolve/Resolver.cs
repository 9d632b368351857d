/*
 * Resolves type names to types and then to objects, and carries a method call across as a
 * CommunicationMessage in both directions. BuildMessage turns an expression such as c =>
 * c.GetOrder(5) into a message holding a type name, a method name, a parameter count and each
 * argument serialized under its parameter name. Execute does the reverse: GetInstance turns the
 * name back into a controller, the method is found by name and count, and each text value is
 * converted back to the parameter's type. The name lookups depend on the shared Types and
 * ShortHandTypes tables, which the registration methods fill and GetInstance extends with every
 * name it resolves. The method is then called through CallSecurityHelper with the message token.
 */
using galvotor.Library;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections;
using galvotor.Library.Enums;
using galvotor.Library.Interfaces;
using galvotor.Library.Converters;
using galvotor.Library.Controllers;
using galvotor.Library.Messages;
using galvotor.Library.Helpers;
using galvotor.Library.Constants;
using galvotor.Library.BaseModels;

namespace galvotor.Library.Resolve
{
    public class Resolver : IResolver
    {
        /// <summary>
        /// Static, so every Resolver shares it; GetDictionaryFromKeyValuePairMethod fills it on
        /// first need and reuses it afterwards.
        /// </summary>
        private static MethodInfo _GetDictionaryFromKeyValuePairMethod;

        /// <summary>
        /// Keyed by the concrete type GetInstance would create; a type found here is returned as
        /// the stored object instead of a new instance.
        /// </summary>
        private ConcurrentDictionary<Type, object> _Singletons = new ConcurrentDictionary<Type, object>();
        public ConcurrentDictionary<Type, object> Singletons
        {
            get
            {
                return _Singletons;
            }
            set
            {
                _Singletons = value;
            }
        }

        /// <summary>
        /// Maps full type names to types; GetInstance also adds each name it resolves through the
        /// assembly scan.
        /// </summary>
        private ConcurrentDictionary<string, Type> _Types = new ConcurrentDictionary<string, Type>();
        public ConcurrentDictionary<string, Type> Types
        {
            get
            {
                return _Types;
            }
            set
            {
                _Types = value;
            }
        }

        /// <summary>
        /// Maps compact names from GetShortHandTypeName to types, and also every raw name
        /// GetInstance has resolved, so GetInstance checks it first.
        /// </summary>
        private ConcurrentDictionary<string, Type> _ShortHandTypes = new ConcurrentDictionary<string, Type>();
        public ConcurrentDictionary<string, Type> ShortHandTypes
        {
            get
            {
                return _ShortHandTypes;
            }
            set
            {
                _ShortHandTypes = value;
            }
        }

        /// <summary>
        /// Keyed by controller full name, method name and parameter count joined together; the
        /// value is whatever Execute's search returned for that key.
        /// </summary>
        public ConcurrentDictionary<string, MethodInfo> Methods = new ConcurrentDictionary<string, MethodInfo>();
        /// <summary>
        /// Source type to the type actually created plus its constructor arguments; the first
        /// registration of a source is the one kept.
        /// </summary>
        public ConcurrentDictionary<Type, TypeInstantiatorHolder> InstanceTypeResolution = new ConcurrentDictionary<Type, TypeInstantiatorHolder>();

        /// <summary>
        /// Asked in list order, and only for calls that carry a resolver type; the first non-null
        /// object wins.
        /// </summary>
        IList<IInstanceResolver> _InstanceResolvers = new List<IInstanceResolver>();
        public IList<IInstanceResolver> InstanceResolvers
        {
            get
            {
                return _InstanceResolvers;
            }
            set
            {
                _InstanceResolvers = value;
            }
        }

        IAuthenticationService _AuthenticationService = null;
        public IAuthenticationService AuthenticationService
        {
            get
            {
                return _AuthenticationService;
            }
            set
            {
                _AuthenticationService = value;
            }
        }

        /// <summary>
        /// The service is handed on to CallSecurityHelper on every Execute.
        /// </summary>
        public Resolver(IAuthenticationService authenticationService)
        {
            AuthenticationService = authenticationService;
        }

        public virtual void AddInstanceResolver(IInstanceResolver resolver)
        {
            InstanceResolvers.Add(resolver);
            // Gives the instance resolver a back-reference so it can resolve further types through
            // this resolver.
            resolver.Resolver = this;
        }

        /// <summary>
        /// The singleton is stored under its runtime type (or TSource when it is null), and TSource
        /// is mapped to that runtime type. For example AddResolveTypeSingleton&lt;IFoo&gt;(new
        /// Foo()) stores the object under Foo and maps IFoo to Foo, so GetInstance&lt;IFoo&gt;
        /// follows the mapping to Foo and finds the stored object. A later call with the same
        /// runtime type only replaces the stored object.
        /// </summary>
        public virtual void AddResolveTypeSingleton<TSource>(TSource singleton)
        {
            Type type = typeof(TSource);
            Type typeSingleton = type;
            if (singleton != null)
            {
                typeSingleton = singleton.GetType();
            }
            object resolve;

            if (!Singletons.TryGetValue(typeSingleton, out resolve))
            {
                Singletons.TryAdd(typeSingleton, singleton);
                AddResolveType(type, typeSingleton);
            }
            else
            {
                Singletons.TryUpdate(typeSingleton, singleton, resolve);
            }
        }

        /// <summary>
        /// Stores the singleton under the given type and maps that type to itself, so the lookup
        /// works by that type's name whatever the object's runtime type is.
        /// </summary>
        public virtual void AddResolveTypeSingleton<TSource>(Type type, TSource singleton)
        {
            Type typeSingleton = type;

            object resolve;

            if (!Singletons.TryGetValue(typeSingleton, out resolve))
            {
                Singletons.TryAdd(typeSingleton, singleton);
                AddResolveType(typeSingleton, typeSingleton);
            }
            else
            {
                Singletons.TryUpdate(typeSingleton, singleton, resolve);
            }
        }

        public virtual void AddResolveType<T, X>(object[] instantiationObjects = null) where X : T
        {
            AddResolveType(typeof(T), typeof(X), instantiationObjects);
        }

        /// <summary>
        /// Registers the mapping and records the full and short names of both types so either name
        /// resolves. A second call for the same source is ignored entirely, names included.
        /// </summary>
        public virtual void AddResolveType(Type source, Type resolvedTo, object[] instantiationObjects = null)
        {
            if (!InstanceTypeResolution.ContainsKey(source))
            {
                InstanceTypeResolution.TryAdd(source, new TypeInstantiatorHolder(resolvedTo, instantiationObjects));

                if (!Types.ContainsKey(source.FullName))
                {
                    Types.TryAdd(source.FullName, source);
                }

                if (!Types.ContainsKey(resolvedTo.FullName))
                {
                    Types.TryAdd(resolvedTo.FullName, resolvedTo);
                }

                string sourceShortName = GetShortHandTypeName(source);
                if (!ShortHandTypes.ContainsKey(sourceShortName))
                {
                    ShortHandTypes.TryAdd(sourceShortName, source);
                }

                string resolvedToShortName = GetShortHandTypeName(resolvedTo);
                if (!ShortHandTypes.ContainsKey(resolvedToShortName))
                {
                    ShortHandTypes.TryAdd(resolvedToShortName, resolvedTo);
                }
            }
        }

        /// <summary>
        /// Compacts a type's FullName with ordered regex replacements. Generic arity markers and
        /// version text are removed first. Core library assembly names are then dropped, so the
        /// result does not depend on which runtime's core library appears in the name. Dots go last
        /// because the earlier patterns contain them. For example
        /// "galvotor.Library.Resolve.Resolver" becomes "galvotorLibraryResolveResolver". The final
        /// loops tidy commas left behind in generic argument lists.
        /// </summary>
        public virtual string GetShortHandTypeName(Type source)
        {
            string type = null;

            type = source.FullName;
            type = Regex.Replace(type, @"`[1-9]", String.Empty, RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @", Version=[0-9\.]*", String.Empty, RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @"System.Collections.Generic", "sc", RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @"System.ValTuple", "DO", RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @"System.Private.CoreLib", "mscorlib", RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @", mscorlib", String.Empty, RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @", System.Core", "System.Core", RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @", System.Collections", String.Empty, RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @"\.", String.Empty, RegexOptions.IgnoreCase);
            type = Regex.Replace(type, @"\,,", ",", RegexOptions.IgnoreCase);

            while (type.IndexOf($",]") >= 0)
            {
                type = type.Replace($",]", $",");
            }

            while (type.StartsWith($","))
            {
                type = type.Substring(1);
            }

            return type;
        }

        /// <summary>
        /// The assemblies loaded at the moment of the call, so a type from a later-loaded assembly
        /// can still be found on a later lookup.
        /// </summary>
        IEnumerable<Assembly> GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        /// <summary>
        /// Tries Type.GetType first, then compares the name exactly against the public types of
        /// every other loaded assembly. This assembly is left out of the scan because Type.GetType
        /// already searches the calling assembly for a name without an assembly part. Any exception
        /// ends the search with null.
        /// </summary>
        private Type GetType(string typeName)
        {
            Type result = null;

            try
            {
                result = Type.GetType(typeName);

                if (result == null)
                {
                    foreach (var loadedAssembly in GetAssemblies().Where(a => a != typeof(Resolver).Assembly))
                    {
                        try

                        {
                            foreach (var type in loadedAssembly.ExportedTypes)
                            {
                                if (type.FullName == typeName)
                                {
                                    return type;
                                }
                            }
                        }
                        catch (NotSupportedException)
                        {
                            // "A dynamic assembly" in the ReflectionOnly context.
                            // Means: the assembly was emitted by CLR
                        }
                    }
                }
            }
            catch
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Executes the specified message
        /// </summary>
        /// <param name="message">The message.</param>
        public void Execute(CommunicationMessage message, out object result)
        {
            object[] convertedParameters;

            // The thread context is set before the controller is created, so code run during
            // resolution and during the call can read the message and resolver.
            StaticThreadHelper.SetMessage(message);
            StaticThreadHelper.SetResolver(this);

            if (message.MenuLevel.HasValue)
            {
                StaticThreadHelper.SetMenuLevel(message.MenuLevel);
            }

            // The controller resolves through the same path as GetInstance, so a resolver type in
            // the message lets the instance resolvers supply it.
            var controller = GetInstance(message.TypeToCall, message.ResolverType, message.ResolverTypeContent);
            var controllerType = controller.GetType();
            // For example a controller "App.OrderController", method "Get" and 2 parameters give
            // the key "App.OrderControllerGet2". Overloads with the same name and count share one
            // key, and the first one GetMethods returns is used.
            var methodIndexString = string.Format(@"{0}{1}{2}", controllerType.FullName, message.MethodToCall, message.NumberOfParameters);

            MethodInfo method;
            if (!Methods.TryGetValue(methodIndexString, out method))
            {
                method = controllerType.GetMethods().Where(m => m.Name == message.MethodToCall && m.GetParameters().Count() == message.NumberOfParameters).FirstOrDefault();
                Methods.TryAdd(methodIndexString, method);
            }

            // Sized from the message and filled by ParameterInfo.Position; a parameter with no
            // sent value stays null.
            convertedParameters = new object[message.NumberOfParameters];

            foreach (ParameterInfo methodParameter in method.GetParameters().OrderBy(p => p.Position))
            {
                // Values are matched to parameters by name, and the first pair with that name
                // wins.
                string sendingParameter = message.KeyValuePair?.Where(kv => kv.Key == methodParameter.Name).Select(kv => kv.Value).FirstOrDefault();
                sendingParameter = sendingParameter != default(string) ? sendingParameter : null;

                if (sendingParameter == null)
                {
                    convertedParameters[methodParameter.Position] = null;
                    continue;
                }

                // A value in double quotes is a JSON string literal and is unwrapped first; for
                // example the text "\"42\"" becomes 42. The string branch then gets the bare text,
                // and a converter gets text it can parse.
                if (sendingParameter.StartsWith(@"""") && sendingParameter.EndsWith(@""""))
                {
                    sendingParameter = (string)JsonConverter.DeserializeObject(sendingParameter, typeof(string));
                }

                if (methodParameter.ParameterType == StaticTypesHelper.TypeOfString)
                {
                    convertedParameters[methodParameter.Position] = sendingParameter;
                }
                else if (methodParameter.ParameterType.IsValueType)
                {
                    // Value types go through their TypeDescriptor converter with the invariant
                    // culture, so "1.5" parses the same everywhere. A JSON array such as ["1","2"]
                    // is first rejoined as "1,2". A conversion failure is not caught here.
                    List<string> parameterArray = null;
                    if (!string.IsNullOrEmpty(sendingParameter) && sendingParameter.StartsWith(@"[") && sendingParameter.EndsWith(@"]"))
                    {
                        parameterArray = (List<string>)JsonConverter.DeserializeObject(sendingParameter, typeof(List<string>));
                    }

                    // The method is a value (int double etc..) convert or cast to the correct method parameter.
                    var converter = TypeDescriptor.GetConverter(methodParameter.ParameterType);
                    if (parameterArray == null)
                    {
                        convertedParameters[methodParameter.Position] = converter.ConvertFrom(null, CultureInfo.InvariantCulture, sendingParameter);
                    }
                    else
                    {
                        convertedParameters[methodParameter.Position] = converter.ConvertFrom(null, CultureInfo.InvariantCulture, string.Join(",", parameterArray));
                    }
                }
                else
                {
                    // Everything else goes through MessageBaseSerializer, which also receives the
                    // message's stream holders.
                    try
                    {
                        convertedParameters[methodParameter.Position] = MessageBaseSerializer.DeserializeObject(sendingParameter, methodParameter.ParameterType, message.CommunicationStreamHolders);
                    }
                    catch (Exception)
                    {
                        // The retries apply only after the normal deserialization has failed. A
                        // type with one generic argument that is IEnumerable is read as List<T>,
                        // and if that also fails, the text is read again without its first and
                        // last character. A Dictionary<K,V> has two generic arguments, so it falls
                        // through to the dictionary branch.
                        if (methodParameter.ParameterType.GetGenericArguments().Count() == 1 && typeof(System.Collections.IEnumerable).IsAssignableFrom(methodParameter.ParameterType))
                        {
                            var genericParameterType = typeof(List<>).MakeGenericType(new Type[] { methodParameter.ParameterType.GetGenericArguments()[0] });
                            var convertList = (IList)Activator.CreateInstance(genericParameterType);
                            try
                            {
                                //try to deseriaize normaly.
                                convertList = (IList)MessageBaseSerializer.DeserializeObject(sendingParameter, genericParameterType, message.CommunicationStreamHolders);
                            }
                            catch
                            {
                                //if that doesn't work, try to deserialize as an array
                                convertList = (IList)MessageBaseSerializer.DeserializeObject(sendingParameter.Substring(1, sendingParameter.Length - 2), genericParameterType, message.CommunicationStreamHolders);
                            }
                            convertedParameters[methodParameter.Position] = convertList;
                        }
                        //See if it is a key value pair; and if so; change that from a list of value pair to a dictionary?
                        else if (StaticTypesHelper.TypeOfIDictionary.IsAssignableFrom(methodParameter.ParameterType))
                        {
                            // The text is read as a List<KeyValuePair<K,V>> built from the
                            // parameter's own generic arguments. The private generic converter is
                            // then closed over the same arguments and invoked by reflection.
                            var kvType = StaticTypesHelper.TypeOfKeyValuePairGeneric.MakeGenericType(methodParameter.ParameterType.GetGenericArguments());
                            var listType = typeof(List<>).MakeGenericType(kvType);
                            var method2 = GetDictionaryFromKeyValuePairMethod().MakeGenericMethod(methodParameter.ParameterType.GetGenericArguments());

                            convertedParameters[methodParameter.Position] = method2.Invoke(this, new[] { MessageBaseSerializer.DeserializeObject(sendingParameter, listType, message.CommunicationStreamHolders) });
                        }
                        else
                        {
                            // Any other type rethrows the original exception with its stack trace
                            // intact.
                            throw;
                        }
                    }
                }
            }

            if (message.CommunicationStreamHolders != null)
            {
                // A holder marked IsReturn goes straight into the argument slot its ordinal names,
                // replacing whatever was converted there. BuildMessage sets that ordinal to the
                // argument index.
                foreach (var holder in message.CommunicationStreamHolders.Where(cs => cs.IsReturn))
                {
                    convertedParameters[holder.ArgumentOrdinal] = holder.Stream;
                }
            }

            // The call itself, and any authentication around it, happens inside
            // CallSecurityHelper, which receives the message token.
            result = CallSecurityHelper.CallMethodWithAuthentication(message.Token, method, controller, convertedParameters, AuthenticationService, this);
        }

        private MethodInfo GetDictionaryFromKeyValuePairMethod()
        {
            if (_GetDictionaryFromKeyValuePairMethod == null)
            {
                // The method is private and generic, so it is found by name with NonPublic |
                // Instance; it is closed over concrete types by each caller.
                _GetDictionaryFromKeyValuePairMethod = this.GetType().GetMethod("GetDictionaryFromKeyValuePair", BindingFlags.NonPublic | BindingFlags.Instance);
            }

            return _GetDictionaryFromKeyValuePairMethod;
        }

        private Dictionary<T, U> GetDictionaryFromKeyValuePair<T, U>(IList<KeyValuePair<T, U>> keyValuePairs)
        {
            // A duplicate key makes ToDictionary throw an ArgumentException.
            return keyValuePairs.ToDictionary(kv => kv.Key, kv => kv.Value);
        }

        private Dictionary<T, U> GetDictionaryFromDtoKeyValuePair<T, U>(IList<dtoKeyValuePair<T, U>> keyValuePairs)
        {
            return keyValuePairs.ToDictionary(kv => kv.Key, kv => kv.Value);
        }

        /// <summary>
        /// Resolves by T's full name with no resolver type, so the instance resolvers are skipped
        /// and an unknown type throws.
        /// </summary>
        public T GetInstance<T>()
        {
            string typeSource = typeof(T).FullName;
            return (T)GetInstance(typeSource, null, null);
        }

        /// <summary>
        /// With useTryGet, an unknown name gives null instead of an exception. An abstract target
        /// (any interface included) that has no singleton is not created either. For example
        /// TryGetInstance&lt;IFoo&gt;() with no mapping and no singleton returns null.
        /// </summary>
        public T TryGetInstance<T>()
        {
            string typeSource = typeof(T).FullName;
            return (T)GetInstance(typeSource, null, null, true);
        }

        public string GetTypeNameFromType(Type type)
        {
            string typeName = null;
            // Short names are preferred over full names. If several keys map to the type, the
            // dictionary's enumeration order decides which one is returned, unlike BuildMessage,
            // which picks the shortest.
            typeName = ShortHandTypes.Where(sh => sh.Value == type).Select(kv => kv.Key).FirstOrDefault();
            if (typeName == null)
            {
                typeName = Types.Where(t => t.Value == type).Select(kv => kv.Key).FirstOrDefault();
            }

            return typeName;
        }

        /// <summary>
        /// Resolution runs in three stages: name to type, then the instance resolvers (only when a
        /// resolver type is given), then the mapping, singleton or new instance. A null or
        /// whitespace name skips the first stage; in the last stage it throws unless useTryGet is
        /// set.
        /// </summary>
        public object GetInstance(
            string typeFullName
            , ResolverTypeEnum? resolverType
            , string resolverContent
            , bool useTryGet = false)
        {
            Type typeInstance = null;
            object targetObj = null;
            TypeInstantiatorHolder typeInstantiator;
            bool foundFromResolvers = false;
            targetObj = null;

            // A hit in ShortHandTypes ends the name lookup. Otherwise Types is checked, then the
            // assembly scan, and a type found by the scan is recorded under its short and full
            // names.
            if (!string.IsNullOrWhiteSpace(typeFullName) && !ShortHandTypes.TryGetValue(typeFullName, out typeInstance))
            {
                if (!Types.TryGetValue(typeFullName, out typeInstance))
                {
                    typeInstance = GetType(typeFullName);

                    if (typeInstance != null)
                    {
                        string typeShortName = GetShortHandTypeName(typeInstance);
                        ShortHandTypes.TryAdd(typeShortName, typeInstance);
                        Types.TryAdd(typeFullName, typeInstance);
                    }
                }
                if (typeInstance != null)
                {
                    // The name exactly as given is added as well, so the next lookup of it
                    // succeeds on the first dictionary.
                    ShortHandTypes.TryAdd(typeFullName, typeInstance);
                }
            }

            if (resolverType.HasValue)
            {
                if (InstanceResolvers?.Any() == true)
                {
                    foreach (var resolver in InstanceResolvers)
                    {
                        // Each instance resolver gets the name and the type found for it, which
                        // can be null.
                        targetObj = resolver.GetInstance(
                            typeFullName
                            , typeInstance
                            , resolverType
                            , resolverContent);

                        if (targetObj != null)
                        {
                            foundFromResolvers = true;
                            break;
                        }
                    }
                }
            }

            if (!foundFromResolvers)
            {
                if (typeInstance == null && !useTryGet)
                {
                    throw new Exception("Type: " + typeFullName + " is not resolvable");
                }

                if (typeInstance != null)
                {
                    InstanceTypeResolution.TryGetValue(typeInstance, out typeInstantiator);
                    // A registered mapping picks the type to create; without one the resolved type
                    // itself is created.
                    Type targetType = typeInstantiator?.Type ?? typeInstance;

                    if (!Singletons.TryGetValue(targetType, out targetObj) && !(useTryGet && targetType.IsAbstract))
                    {
                        // The stored constructor arguments select the constructor; with none,
                        // Activator uses the parameterless constructor.
                        targetObj = Activator.CreateInstance(targetType, typeInstantiator?.InstantiationObjects);
                    }
                }
            }

            // Applied to every returned controller, whether it came from a singleton, an instance
            // resolver or a new instance.
            if (targetObj is IControllerBase controllerBase)
            {
                controllerBase.Resolver = this;
            }
            return targetObj;
        }

        /// <summary>
        /// Null or whitespace text gives null rather than a deserialization error.
        /// </summary>
        public CommunicationMessage ResolveStringToMessage(string source)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return null;
            }

            return JsonConverter.DeserializeObject<CommunicationMessage>(source);
        }

        /// <summary>
        /// Will build a communication message from the expression passed in and the arguments of that expression
        /// </summary>
        public CommunicationMessage BuildMessage<T, Z>(Expression<Func<T, Z>> action, CommunicationMessage originalMessage = null)
        {
            // The expression body must be a method call such as c => c.GetOrder(5); any other body
            // fails on this cast.
            return BuildMessage<T>((MethodCallExpression)action.Body, originalMessage, false);
        }

        public CommunicationMessage BuildMessage<T>(Expression<Action<T>> action, CommunicationMessage originalMessage = null)
        {
            return BuildMessage<T>((MethodCallExpression)action.Body, originalMessage, false);
        }

        public CommunicationMessage BuildMessageWithoutTypeReduction<T, Z>(Expression<Func<T, Z>> action, CommunicationMessage originalMessage = null)
        {
            // The WithoutTypeReduction overloads send T's full name instead of a registered short
            // name.
            return BuildMessage<T>((MethodCallExpression)action.Body, originalMessage, true);
        }

        public CommunicationMessage BuildMessageWithoutTypeReduction<T>(Expression<Action<T>> action, CommunicationMessage originalMessage = null)
        {
            return BuildMessage<T>((MethodCallExpression)action.Body, originalMessage, true);
        }

        private CommunicationMessage BuildMessage<T>(MethodCallExpression methodCallExpression, CommunicationMessage message, bool isWithoutTypeReduction)
        {
            // A passed-in message is filled in place and keeps its Id; only a new message gets a
            // fresh Guid.
            var communicationMessage = message;

            if (communicationMessage == null)
            {
                communicationMessage = new CommunicationMessage();
                communicationMessage.Id = Guid.NewGuid().ToString();
            }

            // Each argument expression is compiled and run once here, so captured variables and
            // nested calls are read at build time.
            var arguments = methodCallExpression.Arguments.Select(a => new
            {
                Expression = a,
                UnaryExpression = Expression.Convert(a, typeof(object))
            })
            .Select(x => Expression.Lambda<Func<object>>(x.UnaryExpression).Compile().Invoke())
            .ToArray();
            List<CommunicationStreamHolder> streams;

            MethodInfo methodInfo = methodCallExpression.Method;
            ParameterInfo[] methodParameters = methodInfo.GetParameters().OrderBy(p => p.Position).ToArray();

            string typeName = null;
            if (!isWithoutTypeReduction)
            {
                // The shortest registered short name for T is chosen. For example, for a type
                // registered as "App.IOrderController", ShortHandTypes holds "AppIOrderController"
                // and possibly the full name too, and the short one wins.
                typeName = ShortHandTypes.Where(sh => sh.Value == typeof(T))
                    .Select(kv => kv.Key)
                    .OrderBy(s => s.Length)
                    .FirstOrDefault();

                if (typeName == null)
                {
                    typeName = Types.Where(t => t.Value == typeof(T))
                        .Select(kv => kv.Key)
                        .OrderBy(s => s.Length)
                        .FirstOrDefault();

                    if (typeName == null)
                    {
                        //try to get it by convention
                        foreach (var resolver in InstanceResolvers)
                        {
                            typeName = resolver.GetTypeName<T>();

                            if (!String.IsNullOrEmpty(typeName))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // The part of the full name before the first comma.
                typeName = typeof(T).FullName.Split(',').FirstOrDefault();
            }

            communicationMessage.TypeToCall = typeName;
            // A type that resolves to no name stops the build here.
            if(communicationMessage.TypeToCall == null)
            {
                throw new Exception("unable to resolve type to a known type.");
            }
            communicationMessage.MethodToCall = methodInfo.Name;
            // Execute uses this count both to find the method and to size its argument array.
            communicationMessage.NumberOfParameters = methodParameters.Count();

            if (arguments.Length > 0)
            {
                // Created only when there are arguments, replacing any list already on a passed-in
                // message.
                communicationMessage.KeyValuePair = new List<dtoKeyValuePair<string, string>>();

                for (int i = 0; i < arguments.Length; i++)
                {
                    var argument = arguments[i];

                    // A null argument is left out, and Execute then passes null for that parameter
                    // because its name is missing.
                    if (argument == null)
                    {
                        continue;
                    }

                    // Streams found during serialization are moved into stream holders, and each
                    // holder is tagged with its argument index.
                    string value = MessageBaseSerializer.SerializeObject(argument, out streams);

                    if (streams != null && streams.Any())
                    {
                        if (communicationMessage.CommunicationStreamHolders == null)
                        {
                            communicationMessage.CommunicationStreamHolders = new List<CommunicationStreamHolder>();
                        }

                        streams.ForEach(c => c.ArgumentOrdinal = i);

                        communicationMessage.CommunicationStreamHolders.AddRange(streams);
                    }

                    // The key is the parameter name at the same index, because a call expression
                    // lists its arguments in parameter order.
                    communicationMessage.KeyValuePair.Add(new dtoKeyValuePair<string, string>(methodParameters[i].Name, value));
                }
            }

            return communicationMessage;
        }
    }
}
