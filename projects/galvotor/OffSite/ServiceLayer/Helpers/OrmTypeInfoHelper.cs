/*
 * Builds IQueryable data sources for ORM types so that their foreign-key navigation members are
 * included. GetIQueryableDataSourceFromOrmTypeInfo closes a cached generic method over the
 * database type or the actual type and invokes it through reflection. GetIqueryableDataSource
 * builds an OrmTypeEntityPolicy, lets AddForeignKeyIncludes fill it, opens a storage session with
 * that policy and applies an optional filter. AddForeignKeyIncludes walks foreign keys recursively
 * and adds each navigation property by closing AddToPolicy over the entity and property types. The
 * two static fields cache these MethodInfos and can be replaced through the setters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using galvotor.Library.Logging;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Storage;
using galvotor.Storage.Sqlite;
using IQToolkit.Data;
using IQToolkit.Data.Common;

namespace galvotor.OffSite.ServiceLayer.Helpers
{
  public static partial class OrmTypeInfoHelper
    {
        /// <summary>
        /// Despite its name, this caches the AddToPolicy method; GetDataSourceMethod fills it
        /// lazily and SetDataSourceMethod sets it directly.
        /// </summary>
        private static MethodInfo _registerForeignKeysGenericMethodInfo;
        /// <summary>
        /// Set by SetRegisteredMethod.
        /// </summary>
        private static MethodInfo _registerOrmTypeEntityPolicyMethodInfo;

        public static IQueryable GetIQueryableDataSourceFromOrmTypeInfo(this OrmTypeInfo ormTypeInfo,
            IStorage storage, string filter = null)
        {
            MethodInfo methodInfo = null;

            // The database type wins when present; an OrmTypeInfo with only ActualType set yields
            // a method closed over ActualType.
            if (ormTypeInfo.DatabaseType != null)
            {
                methodInfo = GetRegisteredMethod().MakeGenericMethod(ormTypeInfo.DatabaseType);

            }
            else
            {
                methodInfo = GetRegisteredMethod().MakeGenericMethod(ormTypeInfo.ActualType);
            }

            // The invocation is static, so the target is null, and the argument array must match
            // the closed method's parameters in order.
            return (IQueryable) methodInfo.Invoke(null, new object[] { ormTypeInfo, storage, filter }); 
        }
        internal static void AddToPolicy<TClass, TProperty>(String memberPath, EntityPolicy policy, Boolean isCollection)
        {
            // Builds the lambda x => x.memberPath; PropertyOrField throws when TClass has no
            // member of that name.
            var param = Expression.Parameter(typeof(TClass));
            var key = Expression.PropertyOrField(param, memberPath);

            policy.IncludeWith(Expression.Lambda<Func<TClass, TProperty>>(key, param), isCollection);
        }

        #region Generic MethodInfo's

        /// <summary>
        /// Looks up AddToPolicy once by its name among the non-public static methods and caches it;
        /// when nothing is found it logs and returns null, so the next call searches again.
        /// </summary>
        internal static MethodInfo GetDataSourceMethod()
        {
            if (_registerForeignKeysGenericMethodInfo == null)
            {
                _registerForeignKeysGenericMethodInfo = typeof(OrmTypeInfoHelper)
                    .GetMethods(BindingFlags.NonPublic | BindingFlags.Static).Where(m => m.Name == "AddToPolicy").FirstOrDefault();
                if (_registerForeignKeysGenericMethodInfo == null)
                {
                    Logger.Instance.Debug("Could not Reflect to method \"AddToPolicy\"");
                }
            }

            return _registerForeignKeysGenericMethodInfo;
        }

        /// <summary>
        /// Overrides the cached AddToPolicy lookup; passing null makes GetDataSourceMethod search
        /// again on its next call.
        /// </summary>
        internal static void SetDataSourceMethod(MethodInfo value)
        {
            _registerForeignKeysGenericMethodInfo = value;
        }
        internal static void SetRegisteredMethod(MethodInfo value)
        {
            _registerOrmTypeEntityPolicyMethodInfo = value;
        }
        #endregion

        #region Generic Methods
        internal static IQueryable<T> GetIqueryableDataSource<T>(OrmTypeInfo ormType, IStorage storage, string filter = null)
        {
            var policy = new OrmTypeEntityPolicy(ormType.OrmTypeInfoContainer);
            
            // A single list is shared across the whole recursive walk, so each property name is
            // included at most once.
            var registeredForeignKeys = new List<PropertyInfo>();
            AddForeignKeyIncludes(ormType, policy, registeredForeignKeys);

            IQueryable<T> dataSource = storage.Session(null, policy).GetEntities<T>(null);

            if (filter != null)
            {
                dataSource = dataSource.AddFilter(filter);
            }
            return dataSource;
        }

        internal static void AddForeignKeyIncludes(OrmTypeInfo ormType, OrmTypeEntityPolicy policy, List<PropertyInfo> registeredForeignKeys)
        {
            foreach (ForeignKeyInfo fk in ormType.ForeignKeys)
            {
                // The property named by the key's MyField is looked up on the database type if
                // there is one, otherwise on the actual type.
                PropertyInfo pi = (ormType.DatabaseType ?? ormType.ActualType).GetProperty
                    (fk.MyField);

                

                OrmTypeInfo navOrmType = ormType.OrmTypeInfoContainer.TryGetAndRegisterOrmType(fk.NavigationMember.Type);
                // Skipping names already seen stops the recursion when foreign keys lead back to a
                // type that was already visited.
                if (!registeredForeignKeys.Any(p => p.Name == pi.Name))
                {
                    registeredForeignKeys.Add(pi);

                    // The method is closed over the entity type and the property type, so
                    // AddToPolicy can build a strongly typed lambda.
                    MethodInfo generic = GetDataSourceMethod().MakeGenericMethod(ormType.DatabaseType ?? pi.DeclaringType, pi.PropertyType);

                    // This checks the property's type, so the collection flag depends on what
                    // that type implements.
                    if (typeof(IEnumerable).IsAssignableFrom(pi.PropertyType) || typeof(IList).IsAssignableFrom(pi.PropertyType))
                    {
                        generic.Invoke(null, new object[] { pi.Name, policy, true });
                    }
                    else
                    {
                        generic.Invoke(null, new object[] { pi.Name, policy, false });
                    }
                    // Recurses into the navigation member's type so its own foreign keys are
                    // included too, with the same policy and list.
                    AddForeignKeyIncludes(navOrmType, policy, registeredForeignKeys);
                }
            }
        }

        #endregion
    }
}
