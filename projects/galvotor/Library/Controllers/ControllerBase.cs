/*
 * Turns query sources into DevExtreme load results and finalizes controller responses. The Load
 * overloads accept a queryable, a sequence or a DataTable. For ordinary requests they append a
 * key-based sort and call DataSourceLoader. For the navigation request modes, read from the
 * thread's current CommunicationMessage, they go through CallKeys or CallKeysEnumerable, which
 * load the whole filtered set and let ItemSelectionHelper pick one key. ReturnResult uses the same
 * request mode to decide which pending tasks of a ControllerResult to run. Reflection lookups and
 * the key-property cache are static and shared by every instance.
 */
#region Using Directives

using DevExtreme.AspNet.Data;
using galvotor.Library.BaseModels;
using galvotor.Library.Constants;
using galvotor.Library.Enums;
using galvotor.Library.Generics;
using galvotor.Library.Interfaces;
using galvotor.Library.Language.Enums;
using galvotor.Library.Messages;
using galvotor.Library.QueryableHelpers;
using galvotor.Library.Web.Validation;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Resources;

#endregion Using Directives

namespace galvotor.Library.Controllers {
    public class ControllerBase : IControllerBase, IDisposable {

        #region Private Fields

        private readonly IServiceContext _serviceContext;

        /// <summary>
        /// The constructor does not set this; GetService throws NullReferenceException until
        /// Resolver has been assigned.
        /// </summary>
        private IResolver _Resolver;

        #endregion Private Fields

        #region Constructors

        public ControllerBase(IServiceContext serviceContext) {
            this._serviceContext = serviceContext;
        }

        #endregion Constructors

        #region Private Fields

        /// <summary>
        /// Filled lazily by Load&lt;T&gt;(IQueryable&lt;T&gt;) from the runtime type's public
        /// CallKeys, then reused by every instance.
        /// </summary>
        private static MethodInfo GenericMethodInfoCallKeys = null;

        /// <summary>
        /// Despite its name, this caches CallKeysEnumerable and is filled lazily by
        /// Load&lt;T&gt;(IEnumerable&lt;T&gt;).
        /// </summary>
        private static MethodInfo GenericMethodInfoLoad = null;
        /// <summary>
        /// Maps an element type to its first [Key] property. Types without one are never added, so
        /// every call for them scans their properties again.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<Type, PropertyInfo> keyPropertyCache = new ConcurrentDictionary<Type, PropertyInfo>();

        #endregion Private Fields

        #region Properties

        public virtual IServiceContext _ServiceContext { get { return this._serviceContext; } }

        public IResolver Resolver {
            get { return this._Resolver; }
            set { this._Resolver = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Wraps the model and the optional propertyPath in a new ModelStateGalvotor on each call.
        /// </summary>
        protected ModelStateGalvotor<T> ValidateModel<T>(T model, string propertyPath = null) where T : class {
            return new Web.Validation.ModelStateGalvotor<T>(model, propertyPath);
        }

        /// <summary>
        /// Finishes a ControllerResult before it leaves the controller. Depending on the request
        /// mode of the thread's message, it runs pending definition and data tasks on the calling
        /// thread, sets the CanContain flags, copies the menu level and hands redirectMessage, even
        /// when null, to StaticThreadHelper. It changes and returns the same item instance.
        /// </summary>
        public virtual ControllerResult ReturnResult(ControllerResult item, CommunicationMessage redirectMessage = null) {
            CommunicationMessage message = StaticThreadHelper.GetMessage();
            string threadFlowId = StaticThreadHelper.GetFlowId();
            // The definition is needed when there is no message, when the mode is unspecified,
            // StructureOnly, Full or Combined, or when the message belongs to a different flow
            // than the thread. For DataOnly, only the data task below runs.
            if (message == null || message.RequestMode == RequestModeEnum.UNSPEZIFIERT || message.RequestMode == RequestModeEnum.StructureOnly || message.RequestMode == RequestModeEnum.Full || message.RequestMode == RequestModeEnum.Combined || (message.FlowId != threadFlowId)) {
                if (item.DefinitionTask != null && !item.DefinitionTask.IsCompleted) {
                    // RunSynchronously needs a task that was created but not started; a task that
                    // is already running or scheduled makes it throw InvalidOperationException.
                    item.DefinitionTask.RunSynchronously();
                }
            }

            // Data is needed in the same no-message, unspecified, Full, Combined and foreign-flow
            // cases, and also for DataOnly, GetFirst, GetPrevious, GetNext and GetLast. GetCurrent
            // is in neither list, so with a matching flow it runs neither task.
            if (message == null || message.RequestMode == RequestModeEnum.UNSPEZIFIERT || message.RequestMode == RequestModeEnum.DataOnly || message.RequestMode == RequestModeEnum.Full || message.RequestMode == RequestModeEnum.Combined || message.RequestMode == RequestModeEnum.GetFirst || message.RequestMode == RequestModeEnum.GetPrevious || message.RequestMode == RequestModeEnum.GetNext || message.RequestMode == RequestModeEnum.GetLast || (message.FlowId != threadFlowId)) {
                if (item.DataTask != null && !item.DataTask.IsCompleted) {
                    item.DataTask.RunSynchronously();
                }
            }

            // These flags report that a definition or data exists or is pending, even when this
            // mode did not run the task; this method only ever sets them to true.
            if (item.DefinitionTask != null || item.Definition != null) {
                item.CanContainDefinition = true;
            }

            if (item.DataTask != null || item.Data != null) {
                item.CanContainData = true;
            }

            item.MenuLevel = StaticThreadHelper.GetMenuLevel();
            StaticThreadHelper.SetRedirectMessage(redirectMessage);
            // item.Messages is replaced only when validation exists and its messages pass
            // AnyWithNull; otherwise it keeps whatever the caller set.
            if (item.Validation != null && item.Validation.Messages.AnyWithNull()) {
                item.Messages = item.Validation.GetNonIgnoredMessages();
            }
            return item;
        }

        /// <summary>
        /// Finds a navigation key instead of a page of rows. The key string is converted to the key
        /// type U with its TypeDescriptor converter (U = int, "42" gives 42), and the index is
        /// converted to long?, where an empty string becomes null. The whole filtered set, in key
        /// order, is then loaded for ItemSelectionHelper to pick the current, next, previous, first
        /// or last key.
        /// </summary>
        public object CallKeys<T, U>(IQueryable<T> source, DevExtreme.AspNet.Data.DataSourceLoadOptionsBase loadOptions, RequestModeEnum? requestMode, string key, string index, string keyName) {
            object result = null;
            var t1 = key;
            var t2 = index;
            var conv1 = TypeDescriptor.GetConverter(typeof(U));
            var t1t = conv1.ConvertFromString(t1);
            var conv2 = TypeDescriptor.GetConverter(typeof(long?));
            var t2t = conv2.ConvertFromString(t2);
            // Take and Skip are zeroed on the caller's options object itself, so no page limit
            // narrows the search.
            loadOptions.Take = 0;
            loadOptions.Skip = 0;
            // The added key ordering gives the neighbour search a fixed order even when the client
            // sent no sort.
            this.ApplyOrderingOnLoadOptionsIfNoOrderingIsSpecified<T>(ref loadOptions);
            result = DevExtreme.AspNet.Data.DataSourceLoader.Load(source, loadOptions).data;
            using (ItemSelectionHelper itemSelectionHelper = new ItemSelectionHelper()) {
                // This cast expects LoadResult.data to be an IQueryable<T>; any other sequence
                // type throws InvalidCastException.
                var tSource = (IQueryable<T>)result;
                // A null or non-navigation mode matches no case, and the loaded data itself is
                // returned.
                switch (requestMode) {
                    case RequestModeEnum.GetCurrent:
                    result = itemSelectionHelper.GetCurrentKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                    case RequestModeEnum.GetNext:
                    result = itemSelectionHelper.GetNextKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                    case RequestModeEnum.GetPrevious:
                    result = itemSelectionHelper.GetPreviousKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                    case RequestModeEnum.GetFirst:
                    result = itemSelectionHelper.GetFirstKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                    case RequestModeEnum.GetLast:
                    result = itemSelectionHelper.GetLastKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                }
                return result;
            }

        }

        /// <summary>
        /// Works like CallKeys for an in-memory sequence, but adds no key ordering, so neighbour
        /// keys follow the source order plus any sort already in loadOptions.
        /// </summary>
        public object CallKeysEnumerable<T, U>(IEnumerable<T> source, DevExtreme.AspNet.Data.DataSourceLoadOptionsBase loadOptions, RequestModeEnum? requestMode, string key, string index, string keyName) {
            object result = null;
            var t1 = key;
            var t2 = index;
            var conv1 = TypeDescriptor.GetConverter(typeof(U));
            var t1t = conv1.ConvertFromString(t1);
            var conv2 = TypeDescriptor.GetConverter(typeof(long?));
            var t2t = conv2.ConvertFromString(t2);
            loadOptions.Take = 0;
            loadOptions.Skip = 0;
            result = DevExtreme.AspNet.Data.DataSourceLoader.Load(source, loadOptions).data;
            using (ItemSelectionHelper itemSelectionHelper = new ItemSelectionHelper()) {
                var tSource = (IQueryable<T>)result;
                switch (requestMode) {
                    case RequestModeEnum.GetCurrent:
                    result = itemSelectionHelper.GetCurrentKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                    case RequestModeEnum.GetNext:
                    result = itemSelectionHelper.GetNextKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                    case RequestModeEnum.GetPrevious:
                    result = itemSelectionHelper.GetPreviousKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                    case RequestModeEnum.GetFirst:
                    result = itemSelectionHelper.GetFirstKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                    case RequestModeEnum.GetLast:
                    result = itemSelectionHelper.GetLastKey<T, U>(tSource, (U)t1t, keyName, (long?)t2t);
                    break;
                }
                return result;
            }

        }

        /// <summary>
        /// Serves callers that hold only a non-generic IQueryable. It takes the element type from
        /// the first implemented interface whose name contains IQueryable`1
        /// (EnumerableQuery&lt;Foo&gt; gives Foo) and invokes Load&lt;T&gt;(IQueryable&lt;T&gt;,
        /// ...) for that type through reflection.
        /// </summary>
        public object Load(IQueryable source, DataSourceLoadOptionsBase loadOptions, bool doNotApplyKeySorting = false) {
            var sourceType = source.GetType().GetInterfaces().Where(m => m.FullName.Contains("IQueryable`1")).Select(m => m.GenericTypeArguments[0]).FirstOrDefault();

            if(sourceType == null) {
                throw new ArgumentException("Elementtyp von source konnte nicht bestimmt werden.", nameof(source));
            }

            var controllerRef = System.Linq.Expressions.Expression.Parameter(typeof(ControllerBase));
            // Single picks the generic IQueryable<T> overload by name, arity and exact parameter
            // types; declaring no overload, or a second one, of that shape makes it throw. This
            // lookup is repeated on every call.
            var methodInfo = typeof(ControllerBase).GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Single(m => m.Name == nameof(Load) &&
                   m.IsGenericMethodDefinition && !m.IsStatic && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 3 && m.ReturnType == typeof(object)
                   && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new Type[] { typeof(IQueryable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(DataSourceLoadOptionsBase), typeof(bool) }));
            var genericMethodInfo = methodInfo.MakeGenericMethod(new Type[] { typeof(object) });
            // This expression tree only names a call to Load<object>; it is not compiled or run
            // here. It is passed with sourceType to ReflectionHelper, and the returned method is
            // invoked on this. Invoke wraps any exception thrown by Load<T> in
            // TargetInvocationException.
            var action = System.Linq.Expressions.Expression.Lambda<Action<ControllerBase>>(
                System.Linq.Expressions.Expression.Call(
                    controllerRef, genericMethodInfo,
                    System.Linq.Expressions.Expression.Convert(System.Linq.Expressions.Expression.New(typeof(object)), typeof(IQueryable<object>)),
                    System.Linq.Expressions.Expression.Constant(null, typeof(DataSourceLoadOptionsBase)),
                    System.Linq.Expressions.Expression.Constant(false)
                ),
                controllerRef
            );
                                   
            return ReflectionHelper.MakeGenericMethod<ControllerBase>(action, sourceType).Invoke(this, new object[] { source, loadOptions, doNotApplyKeySorting });
        }

        public object Load<T>(IQueryable<T> source, DataSourceLoadOptionsBase loadOptions, bool doNotApplyKeySorting = false) {
            // A null loadOptions is replaced by an empty options object. A null message or mode
            // takes the default path.
            var loadOpt = loadOptions ?? new DataSourceLoadOptionsBase();
            CommunicationMessage message = StaticThreadHelper.GetMessage();
            object result = null;
            PropertyInfo propertyInfo = GetPropertyInfoForKeyAttribute(typeof(T));

            if (GenericMethodInfoCallKeys == null) { GenericMethodInfoCallKeys = GetType().GetMethod(nameof(this.CallKeys)); }
            switch (message?.RequestMode) {
                case RequestModeEnum.GetPrevious:
                case RequestModeEnum.GetCurrent:
                case RequestModeEnum.GetNext:
                case RequestModeEnum.GetLast:
                case RequestModeEnum.GetFirst: {
                    // When T has no [Key] property, a navigation request returns null.
                    if (propertyInfo != null) {
                        // loadOpt is passed, so a null loadOptions reaches CallKeys as a fresh
                        // options object.
                        result = GenericMethodInfoCallKeys.MakeGenericMethod(new Type[] { typeof(T), propertyInfo.PropertyType }).Invoke(this, new object[] { source, loadOpt, message.RequestMode, message.NextPreviousKey, message.NextPreviousIndex, propertyInfo.Name });
                    }
                }
                break;
                default: {
                    // Unless the caller suppresses it, key ordering is appended to the Sort of the
                    // passed options object itself.
                    if (!doNotApplyKeySorting) {
                        this.ApplyOrderingOnLoadOptionsIfNoOrderingIsSpecified<T>(ref loadOpt);
                    }
                    try {
                        result = DevExtreme.AspNet.Data.DataSourceLoader.Load(source, loadOpt);
                    }
                    catch (Exception ex) {
                        // If the provider cannot run the query, the source is materialized with
                        // ToList and loaded in memory. This reads every row of the source, and a
                        // second failure propagates.
                        result = DevExtreme.AspNet.Data.DataSourceLoader.Load(source.ToList(), loadOpt);
                    }
                }
                break;
            }
            return result;
        }

        public object Load(DataTable source, DataSourceLoadOptionsBase loadOptions, bool doNotApplyKeySorting = false) {
            // Passes the table's AsDynamicEnumerable view, with unchanged options, to the Load
            // overload that matches its type.
            return this.Load(source.AsDynamicEnumerable(), loadOptions, doNotApplyKeySorting);
        }

        /// <summary>
        /// Mirrors the IQueryable&lt;T&gt; overload for in-memory sequences, but without the
        /// in-memory retry on failure.
        /// </summary>
        public object Load<T>(IEnumerable<T> source, DataSourceLoadOptionsBase loadOptions, bool doNotApplyKeySorting = false) {
            var loadOpt = loadOptions ?? new DataSourceLoadOptionsBase();
            CommunicationMessage message = StaticThreadHelper.GetMessage();
            object result = null;
            PropertyInfo propertyInfo = GetPropertyInfoForKeyAttribute(typeof(T));

            if (GenericMethodInfoLoad == null) { GenericMethodInfoLoad = GetType().GetMethod(nameof(this.CallKeysEnumerable)); }
            switch (message?.RequestMode) {
                case RequestModeEnum.GetPrevious:
                case RequestModeEnum.GetCurrent:
                case RequestModeEnum.GetNext:
                case RequestModeEnum.GetLast:
                case RequestModeEnum.GetFirst: {
                    if (propertyInfo != null) {
                        result = GenericMethodInfoLoad.MakeGenericMethod(new Type[] { typeof(T), propertyInfo.PropertyType }).Invoke(this, new object[] { source, loadOpt, message.RequestMode, message.NextPreviousKey, message.NextPreviousIndex, propertyInfo.Name });
                    }
                }
                break;
                default: {
                    if (!doNotApplyKeySorting) {
                        this.ApplyOrderingOnLoadOptionsIfNoOrderingIsSpecified<T>(ref loadOpt);
                    }
                    result = DevExtreme.AspNet.Data.DataSourceLoader.Load(source, loadOpt);
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// Appends a stable order after any existing sort: first DefaultSort ascending, then every
        /// [Key] property ascending. Example: Sort [Name desc], DefaultSort "Created" and key Id
        /// give [Name desc, Created asc, Id asc]. Entries are not deduplicated, so reusing one
        /// options object appends them again on each call. With a null argument, the new options
        /// are built but never written back to c.
        /// </summary>
        private void ApplyOrderingOnLoadOptionsIfNoOrderingIsSpecified<T>(ref DataSourceLoadOptionsBase c) {
            var loadOpt = c ?? new DataSourceLoadOptionsBase();
            if (loadOpt.Sort == null) { loadOpt.Sort = new SortingInfo[] { }; }
            List<SortingInfo> orderings = new List<SortingInfo>(loadOpt.Sort);
            if (loadOpt.DefaultSort != null) {
                orderings.Add(new DevExtreme.AspNet.Data.SortingInfo() {
                    Desc = (false),
                    Selector = (loadOpt.DefaultSort)
                });
            }
            var allT = typeof(T);
            foreach (var pInfo in allT.GetProperties().Where(p => p.GetCustomAttribute<KeyAttribute>() != null)) {
                orderings.Add(new DevExtreme.AspNet.Data.SortingInfo() {
                    Desc = (false),
                    Selector = (pInfo.Name)
                });
            }

            loadOpt.Sort = orderings.ToArray();
        }

        /// <summary>
        /// Returns the first property that carries [Key], inherited attributes included, or null.
        /// GetProperties promises no order, so when several properties are keys, which one is
        /// chosen is not fixed, and only that one drives navigation. TryAdd ignores a concurrent
        /// insert for the same type.
        /// </summary>
        private PropertyInfo GetPropertyInfoForKeyAttribute(Type c) {
            PropertyInfo result;
            if (!keyPropertyCache.TryGetValue(c, out result)) {
                foreach (var pInfo in c.GetProperties()) {
                    if ((pInfo.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.KeyAttribute), true).Any())) {
                        result = pInfo;
                        keyPropertyCache.TryAdd(c, result);
                        break;
                    }
                }
            }
            return result;
        }

        public virtual T GetService<T>() {
            // Requires Resolver to have been set before the first call.
            return Resolver.GetInstance<T>();
        }

        /// <summary>
        /// Releases nothing; it is virtual so subclasses can add cleanup.
        /// </summary>
        public virtual void Dispose() {

        }

        #endregion Methods
    }
}
