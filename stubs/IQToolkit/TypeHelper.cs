// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace IQToolkit
{
    public static class TypeHelper
    {
        /// <summary>
        /// The declared type of a field or property (the return type for a method), else null.
        /// </summary>
        public static Type GetMemberType(MemberInfo mi)
        {
            switch (mi)
            {
                case FieldInfo fi: return fi.FieldType;
                case PropertyInfo pi: return pi.PropertyType;
                case EventInfo ei: return ei.EventHandlerType;
                case MethodInfo meth: return meth.ReturnType;
                default: return null;
            }
        }

        /// <summary>
        /// int? gives int; any other type is returned unchanged.
        /// </summary>
        public static Type GetNonNullableType(Type type)
        {
            return Nullable.GetUnderlyingType(type) ?? type;
        }

        /// <summary>
        /// The element type of a sequence type (List&lt;X&gt;, X[], IEnumerable&lt;X&gt; give X);
        /// a type that is no sequence of one element type is returned unchanged.
        /// </summary>
        public static Type GetElementType(Type seqType)
        {
            Type ienum = FindIEnumerable(seqType);
            return ienum == null ? seqType : ienum.GetGenericArguments()[0];
        }

        private static Type FindIEnumerable(Type seqType)
        {
            if (seqType == null || seqType == typeof(string))
                return null;
            if (seqType.IsArray)
                return typeof(IEnumerable<>).MakeGenericType(seqType.GetElementType());
            if (seqType.IsGenericType && seqType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                return seqType;
            foreach (Type iface in seqType.GetInterfaces())
            {
                if (iface.IsGenericType && iface.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    return iface;
            }
            return FindIEnumerable(seqType.BaseType);
        }
    }
}
