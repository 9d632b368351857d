/*
 * Describes a type, and every class reachable through its public properties, as ClassContainer
 * entries keyed by Type in one dictionary. AddType registers a type's container before visiting
 * its properties and only visits types not yet in the dictionary, so a type that is referenced
 * many times, or sits in a cycle, is described once. Each property is classified as a simple type
 * written by full name, a collection of simple values or of classes, or a single class reference;
 * class references are stored by simple name and recursed into. The optional actualTypeGenerator
 * replaces each property or element type before it is named and visited, but it never touches the
 * root type.
 */
using galvotor.Library.TypeHandling.Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galvotor.Library.TypeHandling
{
    public static class SerializeType
    {
        public static Dictionary<Type, ClassContainer> Serialize(Type type, Func<Type,Type> actualTypeGenerator = null)
        {

            Dictionary<Type, ClassContainer> di = new Dictionary<Type, ClassContainer>();

            AddType(type, ref di, actualTypeGenerator);

            return di;
        }

        private static void AddType(Type type, ref Dictionary<Type, ClassContainer> classDictionary, Func<Type,Type> actualTypeGenerator) {
            ClassContainer cc = null;


            // Adding cc before looping over the properties ends the recursion when a property
            // leads back to a type already being described, e.g. Order.Customer.Orders pointing
            // back to Order.
            if (!classDictionary.TryGetValue(type, out cc)) {
                cc = new ClassContainer();
                cc.ClassName = type.Name;
                classDictionary.Add(type, cc);

                // Sorting by the metadata token of the getter's first declaration gives a
                // repeatable order, and overrides sort where the base type declared them.
                foreach (var p in type.GetProperties().OrderBy(p => p.GetGetMethod().GetBaseDefinition().MetadataToken)) {
                    PropertyContainer pc = new PropertyContainer();
                    pc.PropertyName = p.Name;

                    // Value types, string, object and byte[] are written by full name rather than
                    // described as classes; byte[] is caught here so it doesn't become a list of
                    // bytes.
                    if (p.PropertyType.IsValueType ||
                        p.PropertyType == typeof(string) ||
                        p.PropertyType == typeof(object) ||
                        p.PropertyType == typeof(byte[])) {

                        if (p.PropertyType.GenericTypeArguments.IsFilled()) {
                            // Nullable value types become the underlying type plus "?", e.g. int?
                            // gives "System.Int32?", which CheckTypeName accepts; other generic
                            // value types keep their FullName.
                            if (p.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                                pc.PropertyType = p.PropertyType.GenericTypeArguments[0].FullName + "?";
                            } else {
                                pc.PropertyType = p.PropertyType.FullName;
                            };
                        } else {
                            pc.PropertyType = p.PropertyType.FullName;
                        };

                        pc.IsCollection = false;
                    } else if (p.PropertyType.IsArray || p.PropertyType.GenericTypeArguments.IsFilled() && typeof(IEnumerable).IsAssignableFrom(p.PropertyType.GetGenericTypeDefinition())) {
                        // Arrays other than byte[] are lists of their element type.
                        var pt = p.PropertyType.IsArray ? p.PropertyType.GetElementType() : p.PropertyType.GenericTypeArguments.Last();
                        if (actualTypeGenerator != null) {
                            pt = actualTypeGenerator(pt);
                        };

                        // Simple elements keep their full names inside a List; class elements are
                        // stored by simple Name, which DeSerializeType prefixes with its generated
                        // namespace, and they are described recursively.
                        if (pt.IsValueType || pt == typeof(string) || pt == typeof(object)) {
                            pc.PropertyType = pt.FullName;
                            pc.IsCollection = true;
                            pc.IsReferenceToNewClass = false;
                        } else {
                            pc.PropertyType = pt.Name;
                            pc.IsCollection = true;
                            pc.IsReferenceToNewClass = true;

                            AddType(pt, ref classDictionary, actualTypeGenerator);
                        };
                    } else if (!p.PropertyType.IsValueType) {
                        // Any other reference type becomes a single reference to a generated class
                        // that gets its own entry.
                        var pt = p.PropertyType;
                        if (actualTypeGenerator != null) {
                            pt = actualTypeGenerator(pt);
                        };


                        pc.PropertyType = pt.Name;
                        pc.IsCollection = false;
                        pc.IsReferenceToNewClass = true;

                        AddType(pt, ref classDictionary, actualTypeGenerator);
                    } else {
                        throw new Exception("Really not supported: " + p.PropertyType.FullName);
                    };

                    cc.Properties.Add(pc);
                }
            };
        }
    }
}
