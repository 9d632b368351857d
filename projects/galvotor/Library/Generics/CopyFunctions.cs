/*
 * Shallow reflection copy from one object to another. For each property of TSource, as listed by
 * CachedReflectionFunctions.GetProperties, a destination property with the same name and exactly
 * the same type receives the source value if it has a setter. Property types come from the generic
 * arguments, not the runtime objects. Collections other than string are skipped unless the second
 * overload is told to copy their references.
 */
using galvotor.Library.Reflection;
using System.Collections;

namespace galvotor.Library.Generics
{
    public static class CopyFunctions
    {
        /// <summary>
        /// Example: a source with Name: string, Age: int and Tags: List&lt;string&gt;, copied into
        /// a destination with Name: string and Age: long, copies only Name. Age differs in type and
        /// Tags is IEnumerable. Reference values are assigned as-is, so both objects then share
        /// them.
        /// </summary>
        public static TDestination FlatObjectCopy<TDestination, TSource>(TDestination destinationObject, TSource sourceObject)
        {
            var sourceType = typeof(TSource);
            var ilist = typeof(IEnumerable);

            var sourceProps = CachedReflectionFunctions.GetProperties(sourceType);

            var destType = typeof(TDestination);

            var destProps = CachedReflectionFunctions.GetProperties(destType);

            var hasMatch = false;
            foreach (var propS in sourceProps)
            {
                hasMatch = false;

                // string implements IEnumerable, so it is excluded explicitly and copied as a
                // plain value.
                if ((propS.Property.PropertyType != typeof(string)) && ilist.IsAssignableFrom(propS.Property.PropertyType))
                {
                    hasMatch = false;
                }
                else
                {
                    foreach (var propD in destProps)
                    {
                        if (propD.Property.Name == propS.Property.Name && propD.Property.PropertyType == propS.Property.PropertyType)
                        {
                            hasMatch = true;
                            break;
                        }
                    }
                }

                if (hasMatch)
                {
                    var content = propS.Property.GetValue(sourceObject, null);
                    var destProperty = CachedReflectionFunctions.GetProperty(destType, propS.Property.Name);

                    // Read-only destination properties are left untouched instead of throwing.
                    if (!(destProperty.Property.SetMethod is null))
                    {
                        destProperty.Property.SetValue(destinationObject, content, null);
                    }
                }
            }

            return destinationObject;
        }

        /// <summary>
        /// skip ignores collection properties; copyListRef assigns the same collection instance to
        /// the destination.
        /// </summary>
        public enum ListCopyMethod { skip, copyListRef }

        /// <summary>
        /// Like the first overload, but can copy list references.
        /// </summary>
        public static TDestination FlatObjectCopy<TDestination, TSource>(TDestination destinationObject, TSource sourceObject, ListCopyMethod listCopyMethod = ListCopyMethod.skip)
        {
            // A two-argument call binds to the first overload, since C# prefers the candidate
            // needing no default arguments; this one is reached only when listCopyMethod is given.
            var sourceType = typeof(TSource);

            var sourceProps = CachedReflectionFunctions.GetProperties(sourceType);

            var destType = typeof(TDestination);

            var destProps = CachedReflectionFunctions.GetProperties(destType);
            var ilist = typeof(IEnumerable);

            // Three states: false means skip, null means not yet decided, true means a matching
            // destination property was found. copyListRef leaves a collection at null so it goes
            // through the same name and type matching as other properties; for example, List<int>
            // Items on both sides ends with both objects referencing one list.
            bool? hasMatch = null;
            foreach (var propS in sourceProps)
            {
                hasMatch = null;

                if ((propS.Property.PropertyType != typeof(string)) && ilist.IsAssignableFrom(propS.Property.PropertyType))
                {
                    switch (listCopyMethod)
                    {
                        case ListCopyMethod.skip:
                            hasMatch = false;
                            break;

                        case ListCopyMethod.copyListRef:

                            break;
                    }
                }

                if (hasMatch != false)
                {
                    foreach (var propD in destProps)
                    {
                        if (propD.Property.Name == propS.Property.Name && propD.Property.PropertyType == propS.Property.PropertyType)
                        {
                            hasMatch = true;
                            break;
                        }
                    }
                }

                if (hasMatch == true)
                {
                    var content = propS.Property.GetValue(sourceObject, null);

                    var destPropertyType = CachedReflectionFunctions.GetProperty(destType, propS.Property.Name);
                    if (!(destPropertyType.Property.SetMethod is null))
                    {
                        destPropertyType.Property.SetValue(destinationObject, content, null);
                    }
                }
            }

            return destinationObject;
        }
    }
}
