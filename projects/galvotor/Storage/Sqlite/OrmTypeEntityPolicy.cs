using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Principal;
using galvotor.Library.Generics;
using galvotor.Library.Orm.TypeInfo;
using IQToolkit.Data;
using IQToolkit.Data.Common;

namespace galvotor.Storage.Sqlite
{
    /// <summary>
    /// Policy that matches members both by MemberInfo and by "TableName.MemberName" keys, so a
    /// member reached through a different CLR type that maps to the same table still counts as
    /// included or deferred.
    /// </summary>
    public class OrmTypeEntityPolicy : EntityPolicy
    {
        /// <summary>
        /// Used to resolve a type to its table name; a type not yet known is registered on first
        /// lookup.
        /// </summary>
        private OrmTypeInfoContainer typeInfoContainer;
        //typename-property name. any of these will be included in aggregated query
        private Dictionary<string, bool> includedKeys = new Dictionary<string, bool>();
        //typename-property name. any of these will be deferred completion in aggregated query
        private Dictionary<string, bool> deferredKeys = new Dictionary<string, bool>();
        /// <summary>
        /// Set through SetAnalyzedFromMapping; once true, IsIncluded returns false whenever nothing
        /// was explicitly included.
        /// </summary>
        private bool analyzedFromMapping;
        /// <summary>
        /// Cached lookup of AddToPolicy, filled lazily by _BuildExpression.
        /// </summary>
        private MethodInfo buildExpressionMethod;
        public OrmTypeEntityPolicy(OrmTypeInfoContainer ormTypeInfoContainer)
        {
            typeInfoContainer = ormTypeInfoContainer;
        }

        #region Policy interface

        /// <summary>
        /// Returns true if there are members included with WithPolicy
        /// </summary>
        public bool HasInclusions => includedKeys.Any();

        /// <summary>
        /// Indicates that the member is to included with the query.
        /// See <see cref="IncludeWith"/>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="member"></param>
        /// <param name="deferLoad"></param>
        public void Include<T>(Expression<Func<T, object>> member, bool deferLoad)
        {
            // Converts the property lambda into a PropertyInfo and goes through the MemberInfo
            // overload, so key registration happens the same way.
            Include(ReflectionHelper.GetPropertyInfoFromExpression<T>(member), deferLoad);
        }

        public IEnumerable<Type> GetAllIncludedReflectedTypes()
        {
            return included.Select(r => r.ReflectedType).Distinct();
        }

        public IEnumerable<Type> GetAllDeferredReflectedTypes()
        {
            return deferred.Select(r => r.ReflectedType).Distinct();
        }
        /// <summary>
        /// Indicates that the member is to included with the query.
        /// By default this overload is not used by WithPolicy instances returned from EntityProvider,
        /// to ensure policies with WithPolicy(Expression) continue to work.
        /// If this is to be used externally, say for customization, then the behavior of the
        /// class returned from PolicyOrmTypeProvider would also have to change.
        /// </summary>
        /// <param name="member"></param>
        /// <param name="deferLoad"></param>
        public override void Include(MemberInfo member, bool deferLoad)
        {
            // A member already included is ignored entirely, so a later call with deferLoad true
            // does not add it to the deferred set or keys.
            if (!included.Contains(member))
            {
                included.Add(member);

                if (deferLoad)
                {
                    Defer(member);
                }

                // The key is registered under both the reflected and the declaring type's table,
                // because an inherited member may be looked up through either type.
                if (member.ReflectedType != null)
                {
                    //sqlite does not differentiate between tables in joins, so we dont match by type
                    //anywhere, its all joined queries
                    var ti = typeInfoContainer.TryGetOrmInfoByDatabaseType(member.ReflectedType);
                    // Falls back to registering the type when it is not known as a database type;
                    // a null result means no key is written for that side.
                    ti = ti ?? typeInfoContainer.TryGetAndRegisterOrmType(member.ReflectedType);
                    if (ti != null)
                    {
                        // Key format is "TableName.MemberName", e.g. table Orders and member Lines
                        // give "Orders.Lines".
                        var k = $@"{ti.TableName}.{member.Name}";
                        if (!includedKeys.ContainsKey(k))
                            includedKeys.Add(k, true);
                        if (deferLoad)
                        {
                            if (!deferredKeys.ContainsKey(k))
                                deferredKeys.Add(k, true);
                        }
                    }
                }

                if (member.DeclaringType != null)
                {
                    //sqlite does not differentiate between tables in joins, so we dont match by type
                    //anywhere, its all joined queries
                    var ti = typeInfoContainer.TryGetOrmInfoByDatabaseType(member.DeclaringType);
                    ti = ti ?? typeInfoContainer.TryGetAndRegisterOrmType(member.DeclaringType);
                    if (ti != null)
                    {
                        var k = $@"{ti.TableName}.{member.Name}";
                        if (!includedKeys.ContainsKey(k))
                            includedKeys.Add(k, true);
                        if (deferLoad)
                        {
                            if (!deferredKeys.ContainsKey(k))
                                deferredKeys.Add(k, true);
                        }
                    }
                }
            }
        }

        public void SetAnalyzedFromMapping()
        {
            analyzedFromMapping = true;
        }

        /// <summary>
        /// Returns false only when the policy was analyzed from mapping and no member was
        /// explicitly included; every other case is true.
        /// </summary>
        private bool HasEffectiveInclusions()
        {
            if (analyzedFromMapping)
            {
                //if they have not excluded included columns for the persistable dbentity,
                //and have not explicitly included any, skip this column for queries
                if (included == null || !included.Any())
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Determines if the member is included
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public bool IsIncluded<TSource>(MemberInfo member)
        {
            // Checks the member's own types first; the source type lookup below runs only when
            // that fails.
            var r = IsIncluded(member);
            if (!r)
            {
                //AggregatedQuery Include might be registering these policies
                //but the generic type for select might be choosing policies
                //falling back on source type only, for convenience
                var t = typeof(TSource);
                // The member may belong to a projected type while the key was registered under the
                // query's source table, so the source type's table name is tried too.
                var ti = typeInfoContainer.TryGetOrmInfoByDatabaseType(t);
                ti = ti ?? typeInfoContainer.TryGetAndRegisterOrmType(t);
                if (ti != null)
                {
                    var k = $@"{ti.TableName}.{member.Name}";
                    if (includedKeys.ContainsKey(k))
                        r = true;
                }
            }
            // Even a matched member is reported as not included when HasEffectiveInclusions is
            // false.
            return r && HasEffectiveInclusions();
        }

        /// <summary>
        /// Determines if the member is included, for sqlite tables means
        /// also in an aggregated query. In SQLITE, tables are transient and do not
        /// srrive from one connection to another. therefore you dont need to know if the
        /// tables that it represents are orm-mapped, and only that the entity policy has dictated
        /// that the projection members should not be transformed into entities 
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public override bool IsIncluded(MemberInfo member)
        {
            // An exact MemberInfo match wins; the table-name keys are consulted only when it is
            // absent.
            bool r = false;
            if (included.Contains(member))
            {
                r = true;
            }
            else
            {
                if (member.ReflectedType != null)
                {
                    //sqlite does not differentiate between tables in joins, so we dont match by type
                    //anywhere, its all joined queries
                    var ti = typeInfoContainer.TryGetOrmInfoByDatabaseType(member.ReflectedType);
                    ti = ti ?? typeInfoContainer.TryGetAndRegisterOrmType(member.ReflectedType);
                    if (ti != null)
                    {
                        // Same key format as in Include, so a member matches whenever either of
                        // its types maps to a table that has this member name registered.
                        var k = $@"{ti.TableName}.{member.Name}";
                        if (includedKeys.ContainsKey(k))
                            r = true;
                    }
                }

                if (member.DeclaringType != null)
                {
                    //sqlite does not differentiate between tables in joins, so we dont match by type
                    //anywhere, its all joined queries
                    var ti = typeInfoContainer.TryGetOrmInfoByDatabaseType(member.DeclaringType);
                    ti = ti ?? typeInfoContainer.TryGetAndRegisterOrmType(member.DeclaringType);
                    if (ti != null)
                    {
                        var k = $@"{ti.TableName}.{member.Name}";
                        if (includedKeys.ContainsKey(k))
                            r = true;
                    }
                }
            }

            return r && HasEffectiveInclusions();
        }

        /// <summary>
        /// Determines if the member should be defer loaded.
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public override bool IsDeferLoaded(MemberInfo member)
        {
            // Outside an exact match, deferral requires both an included key for the table and
            // some deferred member with the same name.
            if (deferred.Contains(member))
            {
                return true;
            }
            else 
            {
                if (member.ReflectedType != null)
                {
                    //sqlite does not differentiate between tables in joins, so we dont match by type
                    //anywhere, its all joined queries
                    var ti = typeInfoContainer.TryGetOrmInfoByDatabaseType(member.ReflectedType);
                    ti = ti ?? typeInfoContainer.TryGetAndRegisterOrmType(member.ReflectedType);
                    if (ti != null)
                    {
                        var k = $@"{ti.TableName}.{member.Name}";
                        if (includedKeys.ContainsKey(k))
                        {
                            // Matches deferred members by name only, across every type, so
                            // deferring a member on one table also defers a same-named included
                            // member on another.
                            if (deferred?.Where(r => r.Name == member.Name).Any() ?? false)
                                return true;
                        }
                    }
                }

                if (member.DeclaringType != null)
                {
                    //sqlite does not differentiate between tables in joins, so we dont match by type
                    //anywhere, its all joined queries
                    var ti = typeInfoContainer.TryGetOrmInfoByDatabaseType(member.DeclaringType);
                    ti = ti ?? typeInfoContainer.TryGetAndRegisterOrmType(member.DeclaringType);
                    if (ti != null)
                    {
                        var k = $@"{ti.TableName}.{member.Name}";
                        if (includedKeys.ContainsKey(k))
                        {
                            if (deferred?.Where(r => r.Name == member.Name).Any() ?? false)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds an expression of form x => x.Member to the set of included members for a given entity.
        /// </summary>
        /// <param name="fnMember"></param>
        /// <param name="deferLoad"></param>
        public override void IncludeWith(LambdaExpression fnMember, bool deferLoad)
        {
            // Only lambdas whose body reaches a member of the parameter are accepted; anything
            // else throws.
            var mi = RootMemberFinder.Find(fnMember, fnMember.Parameters[0]);
            if (mi == null)
            {
                throw new InvalidOperationException("Invalid root. Expected lamdba of the form 'x => x.Member'");
            }

            //if type doesnt match dbtype, do it the weird way
            var dbType = fnMember.Parameters[0].Type;
            var ti = typeInfoContainer.TryGetOrmInfoByDatabaseType(dbType);
            ti = ti ?? typeInfoContainer.TryGetAndRegisterOrmType(dbType);

            if (ti != null)
            {
                // When the lambda's parameter type differs from the mapped database type, the
                // include is rebuilt against the database type through AddToPolicy, which calls
                // IncludeWith again with a matching type.
                if ((ti.DatabaseType ?? ti.ActualType) != dbType)
                {
                    // Expects the database type to expose a public instance property of the same
                    // name; otherwise propinf is null and the next line throws.
                    var propinf = (ti.DatabaseType ?? ti.ActualType).GetProperty(mi.Member.Name, BindingFlags.Instance | BindingFlags.Public);
                    _BuildExpression.MakeGenericMethod((ti.DatabaseType ?? ti.ActualType), propinf.PropertyType).Invoke(null, new object[] { propinf.Name, this, deferLoad });
                    return;
                }
            }
            // Lambdas on the database type itself, or on unmapped types, take the base behavior.
            base.IncludeWith(fnMember, deferLoad);
        }

        /// <summary>
        /// Convert a method call into a policy include call
        /// </summary>
        public static void AddToPolicy<TClass, TProperty>(string fieldName, EntityPolicy policy, bool deferLoad)
        {
            // Builds x => x.fieldName on TClass so the include can be replayed against a type
            // known only at runtime.
            ParameterExpression p = Expression.Parameter(typeof(TClass));
            MemberExpression m = Expression.PropertyOrField(p, fieldName);
            policy.IncludeWith(Expression.Lambda<Func<TClass, TProperty>>(m, p), deferLoad);
        }

        public MethodInfo _BuildExpression
        {
            get
            {
                if (buildExpressionMethod == null)
                    buildExpressionMethod = GetType().GetMethods(BindingFlags.Public | BindingFlags.Static).Where(r => r.Name == nameof(AddToPolicy)).FirstOrDefault();
                return buildExpressionMethod;
            }
            set => buildExpressionMethod = value;
        }
        #endregion //Policy interface
    }
}
