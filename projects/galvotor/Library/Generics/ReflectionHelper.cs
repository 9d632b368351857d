using galvotor.Library.Assemblies;
using galvotor.Library.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace galvotor.Library.Generics
{
    /// <summary>
    /// Turns lambdas into member names, paths and reflection handles, so code names members
    /// through the compiler instead of through strings.
    /// </summary>
    public static class ReflectionHelper
    {
        #region Nested Types

        /// <summary>
        /// One step of a resolved property path; Path is the dotted path up to and including this
        /// property.
        /// </summary>
        public class PropertyInfoWithPath
        {
            public PropertyInfo PropertyInfo { get; set; }

            public string Path { get; set; }
        }

        /// <summary>
        /// What a property refers to: its own type, or the element type of a collection (then
        /// IsOneToOne is false). TypeDescriptor is the fully qualified name of Type.
        /// </summary>
        public class SingleTypeDescription
        {
            public Type Type { get; set; }

            public bool IsOneToOne { get; set; }

            public string TypeDescriptor { get; set; }
        }

        #endregion

        #region Methods

        public static MethodInfo GetMethodInfo(Delegate method)
        {
            return method.Method;
        }

        public static MethodInfo GetMethodInfo<T, TResult>(Func<T, TResult> method)
        {
            return method.Method;
        }

        public static MethodInfo GetMethodInfo<T>(Expression<Action<T>> expression)
        {
            return GetMethodInfo((LambdaExpression)expression);
        }

        public static MethodInfo GetMethodInfo<T, TResult>(Expression<Func<T, TResult>> expression)
        {
            return GetMethodInfo((LambdaExpression)expression);
        }

        /// <summary>
        /// The method a lambda calls (x => x.Method(...)) or names as a method group
        /// (x => x.Method); null for any other body.
        /// </summary>
        public static MethodInfo GetMethodInfo(LambdaExpression expression)
        {
            if (!(StripConvert(expression.Body) is MethodCallExpression call))
            {
                return null;
            }

            // A method group becomes a CreateDelegate call that carries the MethodInfo as a
            // constant: as the target (MethodInfo.CreateDelegate) or as an argument
            // (Delegate.CreateDelegate).
            if (call.Method.Name == nameof(Delegate.CreateDelegate))
            {
                if (call.Object is ConstantExpression target && target.Value is MethodInfo targetMethod)
                {
                    return targetMethod;
                }

                var argumentMethod = call.Arguments.OfType<ConstantExpression>().Select(a => a.Value).OfType<MethodInfo>().FirstOrDefault();
                if (argumentMethod != null)
                {
                    return argumentMethod;
                }
            }

            return call.Method;
        }

        public static string GetMethodName(LambdaExpression expression)
        {
            return GetMethodInfo(expression)?.Name;
        }

        /// <summary>
        /// The generic method the lambda calls, closed over typeArguments instead of the type
        /// arguments written in the lambda.
        /// </summary>
        public static MethodInfo MakeGenericMethod<T>(Expression<Action<T>> expression, params Type[] typeArguments)
        {
            return GetMethodInfo(expression).GetGenericMethodDefinition().MakeGenericMethod(typeArguments);
        }

        #endregion

        #region Properties

        public static PropertyInfo GetPropertyInfoFromExpression<T>(Expression<Func<T, object>> expression)
        {
            return GetLastMember(expression.Body) as PropertyInfo;
        }

        /// <summary>
        /// The last property of the lambda (x => x.A.B gives B), or null when the body ends in no
        /// property.
        /// </summary>
        public static PropertyInfo GetPropertyInfoFromExpression<T, TResult>(Expression<Func<T, TResult>> expression)
        {
            return GetLastMember(expression.Body) as PropertyInfo;
        }

        public static PropertyInfo PropertyInfoFromExpr<T, TResult>(Expression<Func<T, TResult>> expression)
        {
            return GetPropertyInfoFromExpression(expression);
        }

        public static PropertyInfo GetPropertyInfoFromPropertyName(Type type, string propertyName)
        {
            return CachedReflectionFunctions.GetProperty(type, propertyName)?.Property;
        }

        /// <summary>
        /// The name of the last member only: x => x.A.B gives "B".
        /// </summary>
        public static string GetPropertyNameFromExpression<T>(Expression<Func<T, object>> expression)
        {
            return GetLastMember(expression.Body)?.Name;
        }

        public static string PropertyNameFromLambdaExpr<T, TResult>(Expression<Func<T, TResult>> expression)
        {
            return GetLastMember(expression.Body)?.Name;
        }

        /// <summary>
        /// The name of the member a closure reads, e.g. () => Enabled gives "Enabled".
        /// </summary>
        public static string PropertyNameFromExpr<T>(Expression<Func<T>> expression)
        {
            return GetLastMember(expression.Body)?.Name;
        }

        /// <summary>
        /// The dotted member path below the lambda's parameter: x => x.A.B gives "A.B", which
        /// CachedReflectionFunctions.GetPropertiesFromPath resolves against T again.
        /// </summary>
        public static string GetPropertyNameWithPath<T>(Expression<Func<T, object>> expression)
        {
            return GetMemberNameWithPath(expression.Body);
        }

        public static string GetPropertyNameWithPath<T, TResult>(Expression<Func<T, TResult>> expression)
        {
            return GetMemberNameWithPath(expression.Body);
        }

        /// <summary>
        /// The member path a closure reads, starting below the captured object: () => Order gives
        /// "Order".
        /// </summary>
        public static string GetPropertyNameWithPath<T>(Expression<Func<T>> expression)
        {
            return GetMemberNameWithPath(expression.Body);
        }

        /// <summary>
        /// The full name of T followed by the member path: "Namespace.Type.A.B".
        /// </summary>
        public static string GetPropertyNameWithPathAndType<T>(Expression<Func<T, object>> expression)
        {
            return typeof(T).FullName + "." + GetMemberNameWithPath(expression.Body);
        }

        /// <summary>
        /// The full name of the property's type of origin followed by its name, the same form as
        /// the lambda overload gives for a property declared on T.
        /// </summary>
        public static string GetPropertyNameWithPathAndType(PropertyInfo propertyInfo)
        {
            return propertyInfo.ReflectedType.FullName + "." + propertyInfo.Name;
        }

        /// <summary>
        /// The full name of the type that declares the first member, then the member path:
        /// () => Mapping gives "Namespace.Type.Mapping".
        /// </summary>
        public static string PropertyNameWithFullPathFromExpr<T>(Expression<Func<T>> expression)
        {
            var chain = GetMemberChain(expression.Body, out _);
            if (chain.Count == 0)
            {
                return null;
            }

            return chain[0].ReflectedType.FullName + "." + string.Join(".", chain.Select(m => m.Name));
        }

        /// <summary>
        /// The dotted member path of an expression body, without its root (parameter or captured
        /// object); casts along the way are skipped.
        /// </summary>
        public static string GetMemberNameWithPath(Expression expression)
        {
            return string.Join(".", GetMemberChain(expression, out _).Select(m => m.Name));
        }

        /// <summary>
        /// "&lt;full name of the root type&gt;_&lt;member path&gt;", the key form of the action
        /// file lists; for x => x.Files with x of type T that is "Namespace.T_Files".
        /// </summary>
        public static string GetMemberNameWithTypeAndPath(Expression expression)
        {
            var chain = GetMemberChain(expression, out var root);
            var rootType = root != null ? root.Type : chain.FirstOrDefault()?.DeclaringType;

            return rootType?.FullName + "_" + string.Join(".", chain.Select(m => m.Name));
        }

        /// <summary>
        /// Resolves a dotted path against type into one entry per step. A collection property
        /// continues on its element type, so "Orders.Customer" works for a List&lt;Order&gt;.
        /// </summary>
        public static List<PropertyInfoWithPath> GetPropertyInfosFromPath(Type type, string path)
        {
            var result = new List<PropertyInfoWithPath>();
            var currentType = type;
            string currentPath = null;

            foreach (var name in path.Split('.'))
            {
                var property = GetPropertyInfoFromPropertyName(currentType, name);
                if (property == null)
                {
                    throw new ArgumentException("Property " + name + " not found on " + currentType.FullName, nameof(path));
                }

                currentPath = currentPath == null ? name : currentPath + "." + name;
                result.Add(new PropertyInfoWithPath { PropertyInfo = property, Path = currentPath });
                currentType = GetSingleTypeDescription(property).Type;
            }

            return result;
        }

        /// <summary>
        /// A string or a non-collection property describes its own type (one to one); any other
        /// IEnumerable&lt;X&gt; describes X (one to many).
        /// </summary>
        public static SingleTypeDescription GetSingleTypeDescription(PropertyInfo propertyInfo)
        {
            var type = propertyInfo.PropertyType;
            var isOneToOne = true;

            if (type != typeof(string))
            {
                var enumerable = new[] { type }.Concat(type.GetInterfaces())
                    .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                if (enumerable != null)
                {
                    type = enumerable.GetGenericArguments()[0];
                    isOneToOne = false;
                }
            }

            return new SingleTypeDescription
            {
                Type = type,
                IsOneToOne = isOneToOne,
                TypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(type),
            };
        }

        #endregion

        #region Objects

        /// <summary>
        /// Copies every readable property of source to the writable destination property of the
        /// same name whose type accepts the value, through its setter. Properties named in
        /// propertiesToSkip (matched by name) are left out.
        /// </summary>
        public static TDestination SimpleObjectClone<TDestination, TSource>(TSource source, TDestination destination, List<PropertyInfo> propertiesToSkip = null)
        {
            foreach (var sourceProperty in CachedReflectionFunctions.GetProperties(typeof(TSource)))
            {
                var property = sourceProperty.Property;
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                if (propertiesToSkip != null && propertiesToSkip.Any(p => p.Name == property.Name))
                {
                    continue;
                }

                var destinationProperty = CachedReflectionFunctions.GetProperty(typeof(TDestination), property.Name)?.Property;
                if (destinationProperty != null && destinationProperty.CanWrite && destinationProperty.GetIndexParameters().Length == 0
                    && destinationProperty.PropertyType.IsAssignableFrom(property.PropertyType))
                {
                    destinationProperty.SetValue(destination, property.GetValue(source, null), null);
                }
            }

            return destination;
        }

        #endregion

        #region Expression walking

        private static Expression StripConvert(Expression expression)
        {
            while (expression is UnaryExpression unary
                && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked || unary.NodeType == ExpressionType.TypeAs))
            {
                expression = unary.Operand;
            }

            return expression;
        }

        private static MemberInfo GetLastMember(Expression expression)
        {
            return (StripConvert(expression) as MemberExpression)?.Member;
        }

        /// <summary>
        /// The members from the root outwards; root is the parameter, constant or captured local
        /// the chain starts on (null for a static member).
        /// </summary>
        private static List<MemberInfo> GetMemberChain(Expression expression, out Expression root)
        {
            var chain = new List<MemberInfo>();
            var current = StripConvert(expression);

            while (current is MemberExpression member)
            {
                if (member.Expression is ConstantExpression && member.Member.DeclaringType.IsDefined(typeof(CompilerGeneratedAttribute), false))
                {
                    // The field of a closure class that holds a captured variable: the root.
                    break;
                }

                chain.Insert(0, member.Member);
                current = member.Expression == null ? null : StripConvert(member.Expression);
            }

            root = current;
            return chain;
        }

        #endregion
    }
}
