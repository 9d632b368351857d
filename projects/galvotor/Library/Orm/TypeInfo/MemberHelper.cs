/*
 * Reflection helpers that turn lambda member expressions into a MemberInfo or a dotted path,
 * resolve types and values along dot-separated member paths, and read, write or create member
 * values on objects. Paths are split on '.' and walked one segment at a time. At each step a
 * public property is looked up first and a field second. Resolving a type throws on an unknown
 * member, while resolving an object returns null as soon as an intermediate value is null. Reading
 * and writing through an OrmField look the member up by FieldName on its OrmTypeInfo.ActualType.
 */
using galvotor.Library.Language;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.Library.Orm.TypeInfo
{
    public static class MemberHelper
    {
        /// <summary>
        /// Accepts a body that is a member access, or a unary node wrapping one, such as the
        /// Convert that boxes a value-type member to object. The type of the member's owner
        /// expression is passed on so that a member inherited from a base class is resolved against
        /// the derived type.
        /// </summary>
        public static MemberInfo MemberInfoFromExpression<T>(Expression<Func<T, object>> expression)
        {
            var me = GetMemberExpression(expression.Body);
            if (me != null)
            {
                Type memberParent = me.Expression.Type;
                return GetMemberInfo(me.Member, memberParent);
            }
            else
            {
                throw new ArgumentException("Could not extract member info from expression because it wasn't a member expression.", "expression");
            }
        }

        /// <summary>
        /// Returns the path of the member's owner without the lambda parameter and without the
        /// member itself. For x =&gt; x.Order.Customer.Name, me.Expression prints
        /// "x.Order.Customer", so the result is "Order.Customer". For x =&gt; x.Name it prints "x",
        /// which has no period, so the result is empty.
        /// </summary>
        public static string PathFromExpression<T>(Expression<Func<T, object>> memberExpression)
        {
            var me = GetMemberExpression(memberExpression.Body);
            if (me != null && me.Member != null)
            {
                var exp = me.Expression.ToString();
                int i = exp.IndexOf('.');
                if (i != -1)
                {
                    return exp.Substring(i + 1);
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                throw new ArgumentException("Could not extract member info from expression because it wasn't a member expression.", "memberExpression");
            }
        }

        /// <summary>
        /// An empty path stands for the root type itself. Otherwise each segment is resolved
        /// against the declared type of the previous one, so "Order.Customer" yields the declared
        /// type of the Customer member on Order's type.
        /// </summary>
        public static Type GetTypeByPath(Type rootOrmType, string path)
        {
            if (path == string.Empty)
            {
                return rootOrmType;
            }

            var elms = path.Split('.');
            Type currentType = rootOrmType;
            for (int i = 0; i < elms.Length; i++)
            {
                // This only triggers when rootOrmType is null, because GetTypeByMemberPath throws
                // rather than returning null.
                if (currentType == null)
                {
                    return null;
                }

                currentType = GetTypeByMemberPath(currentType, elms[i]);
            }

            return currentType;
        }

        /// <summary>
        /// Drops the last segment and resolves the rest. A path without JavaChars.Period has an
        /// empty parent path and therefore yields the root type.
        /// </summary>
        public static Type GetParentTypeByPath(Type rootOrmType, string path)
        {
            return GetTypeByPath(rootOrmType, GetParentPath(path));
        }

        /// <summary>
        /// Splits a hierarchical path by its period deliminter and returns the last part, that is the most nested part
        /// </summary>
        /// <param name="path">The path</param>
        /// <returns>The name of the final member</returns>
        public static string GetMemberName(string path)
        {
            // Null or whitespace input yields null. For example, "Order.Customer.Name" gives
            // "Name", and a path with no period is returned whole.
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }

            string[] elements = path.Split('.');
            return elements[elements.Length - 1];
        }

        public static string GetParentPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }

            // Everything before the last JavaChars.Period is the parent. A path without it has an
            // empty parent, which GetTypeByPath treats as the root.
            if (path.LastIndexOf(JavaChars.Period) >= 0)
            {
                return path.Substring(0, path.LastIndexOf(JavaChars.Period));
            }
            return string.Empty;
        }

        /// <summary>
        /// Unwraps at most one unary layer. Method calls, constants, or a member access nested
        /// under two unary nodes give null.
        /// </summary>
        private static MemberExpression GetMemberExpression(Expression expression)
        {
            MemberExpression memberExpression = expression as MemberExpression;

            if (memberExpression == null)
            {
                UnaryExpression unaryExpression = expression as UnaryExpression;

                if (unaryExpression == null)
                {
                    return null;
                }

                memberExpression = unaryExpression.Operand as MemberExpression;
            }

            return memberExpression;
        }

        /// <summary>
        /// A whitespace path reads ormField directly on ormObject. A null root, or a null value
        /// anywhere along the path, yields null instead of an exception.
        /// </summary>
        public static object GetMemberValue(object ormObject, string path, OrmField ormField)
        {
            if (ormObject == null)
            {
                return null;
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                ormObject = GetOrmObjectByPath(ormObject, path);
            }

            if (ormObject == null)
            {
                return null;
            }

            return GetValueForMember(ormObject, ormField);
        }

        public static object GetValueForMember(object ormObject, OrmField ormField)
        {
            // The member comes from the field's ActualType, not from ormObject's runtime type, so
            // ormObject must be an instance of that type for GetValue to succeed.
            MemberInfo info = GetMemberInfoFromOrmField(ormField);
            if ((info.MemberType & MemberTypes.Property) == MemberTypes.Property)
            {
                return ((PropertyInfo)info).GetValue(ormObject, null);
            }
            else if ((info.MemberType & MemberTypes.Field) == MemberTypes.Field)
            {
                return ((FieldInfo)info).GetValue(ormObject);
            }

            return null;
        }

        private static MemberInfo GetMemberInfoFromOrmField(OrmField ormField)
        {
            // First() throws when ActualType has no public instance property or field named
            // FieldName. When several members match, the first one GetMember returns is used.
            return ormField.OrmTypeInfo.ActualType.GetMember(ormField.FieldName, MemberTypes.Property | MemberTypes.Field, BindingFlags.Public | BindingFlags.Instance).First();
        }

        public static void SetMemberValue(object ormObject, OrmField ormField, object value)
        {
            MemberInfo info = GetMemberInfoFromOrmField(ormField);
            if ((info.MemberType & MemberTypes.Property) == MemberTypes.Property)
            {
                ((PropertyInfo)info).SetValue(ormObject, value, null);
            }

            // These are two separate ifs, but a MemberInfo is either a property or a field, so
            // only one setter runs.
            if ((info.MemberType & MemberTypes.Field) == MemberTypes.Field)
            {
                ((FieldInfo)info).SetValue(ormObject, value);
            }
        }

        /// <summary>
        /// Each segment reads the named member of the current object. A segment that names no
        /// member also yields null, through GetOrmObjectValue.
        /// </summary>
        public static object GetOrmObjectByPath(object ormObject, string path)
        {
            var elms = path.Split('.');

            for (int i = 0; i < elms.Length; i++)
            {
                if (ormObject == null)
                {
                    return null;
                }

                ormObject = GetOrmObjectValue(ormObject, elms[i]);
            }

            return ormObject;
        }

        public static object GetOrmObjectValue(object ormObject, string memberName)
        {
            // The lookup uses ormObject's runtime type, so members declared only on a subclass are
            // found. A property is preferred over a field, and if neither exists the result is
            // null.
            var property = ormObject.GetType().GetProperty(memberName);
            if (property != null)
            {
                return property.GetValue(ormObject, null);
            }
            else
            {
                var field = ormObject.GetType().GetField(memberName);
                if (field != null)
                {
                    return field.GetValue(ormObject);
                }
            }

            return null;
        }

        private static Type GetTypeByMemberPath(Type type, string memberName)
        {
            PropertyInfo property = type.GetProperty(memberName);
            if (property != null)
            {
                return property.PropertyType;
            }
            else
            {
                FieldInfo field = type.GetField(memberName);
                if (field != null)
                {
                    return field.FieldType;
                }
            }

            // Unlike the object walk, an unknown member here throws. The format puts memberName
            // first and the type's full name second.
            throw new Exception(String.Format("Member '{1}' on Orm type '{0}' was not found.", type.FullName, memberName));
        }

        /// <summary>
        /// Assigns a default-constructed instance of the member's declared type to ormObject and
        /// returns it. If no property or field matches, it returns null and changes nothing.
        /// Activator.CreateInstance throws for types without a public parameterless constructor,
        /// such as interfaces or abstract classes.
        /// </summary>
        public static object CreateMemberInstance(object ormObject, string memberName)
        {
            var member = ormObject.GetType();
            object memberInstance = null;

            var property = member.GetProperty(memberName);
            if (property != null)
            {
                memberInstance = Activator.CreateInstance(property.PropertyType);
                property.SetValue(ormObject, memberInstance, null);
            }

            var field = member.GetField(memberName);
            if (field != null)
            {
                memberInstance = Activator.CreateInstance(field.FieldType);
                field.SetValue(ormObject, memberInstance);
            }

            return memberInstance;
        }

        /// <summary>
        /// This method checks if the passed member (meberInfo) is inherited, and if so it fetches the member from the inherited type (the type that inherits the member)
        /// </summary>
        /// <param name="info">The found member info of the member passed</param>
        /// <param name="ormType">The type where the member was found</param>
        /// <returns>The member info to use (FQCN member that maps to current ORM semantics)</returns>
        private static MemberInfo GetMemberInfo(MemberInfo info, Type ormType)
        {
            // ReflectedType is the type the member was obtained from. When the expression's owner
            // type derives from it, the member is fetched again by name on the derived type, so a
            // redeclared member there is preferred, with the original kept if none is found.
            if (ormType.IsSubclassOf(info.ReflectedType))
            {
                // Attempt to retrive member definition from the inherited type, which might have "reassigned" the member
                var name = info.Name;
                info = GetMemberInfoByName(ormType, name) ?? info;
            }
            return info;
        }

        /// <summary>
        /// Gets the first public instance field or property by name memberName found on a type.
        /// </summary>
        /// <param name="type">The type that should hold the member by name memberName</param>
        /// <param name="memberName">The name of the member</param>
        /// <returns>The MemberInfo found or null</returns>
        public static MemberInfo GetMemberInfoByName(Type type, string memberName)
        {
            MemberInfo info = null;
            // Only public instance fields and properties are considered. GetMember's ordering
            // decides which one is taken when several share the name.
            MemberInfo[] mInfos = type.GetMember(memberName, MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance);
            if (mInfos != null && mInfos.Length > 0)
            {
                info = mInfos[0];
            }
            return info;
        }
    }
}
