/*
 * Builds object graphs for tabular data documents by reflection. SelectPathValues yields the given
 * values, then walks a property path from the last one, creating or appending objects so each step
 * has a target. EnumerateDocument creates a root object and fills it through EvaluateDocumentTree.
 * Both are iterators, so nothing runs until they are enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using galvotor.Library.Reflection;
using galvotor.Library.TabularData.Objects;

namespace galvotor.Library.TabularData.Evaluators {
    public partial class TabularDataDocumentEvaluator {
        /// <summary>
        /// Yields the input values first, then one object per path property, giving callers the
        /// chain from the roots down to the leaf.
        /// </summary>
        private static IEnumerable<object> SelectPathValues(IExtendedTypeProvider extendedTypeProvider, object[] values, string path) {
            object targetValue = null;
            for (var index = 0; index < values.Length; index++) {
                targetValue = values[index];
                yield return targetValue;
            }

            // The path is resolved from the runtime type of the last element of values, which is
            // what the loop leaves in targetValue.
            foreach (var property in GetPropertyPath(targetValue.GetType(), path, extendedTypeProvider)) {
                var isList = typeof(IEnumerable).IsAssignableFrom(property.PropertyType) &&
                             property.PropertyType.GenericTypeArguments.Length > 0;
                var newValue = property.GetValue(targetValue);
                if (newValue == null) {
                    // A null collection property is replaced by a new List<T> holding one fresh
                    // element, and that element becomes the next target. Where the provider
                    // returns an extended type for T, the element is built from it instead.
                    if (isList) {
                        var newValueType = property.PropertyType.GenericTypeArguments[0];
                        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(newValueType));
                        property.SetValue(targetValue, list);
                        newValue = Activator.CreateInstance(extendedTypeProvider?.GetExtendedType(newValueType) ?? newValueType);
                        list.Add(newValue);
                    } else {
                        newValue = Activator.CreateInstance(
                            extendedTypeProvider?.GetExtendedType(property.PropertyType) ?? property.PropertyType);
                        property.SetValue(targetValue, newValue);
                    }
                } else if (isList) {
                    var newValueType = property.PropertyType.GenericTypeArguments[0];
                    var list = (IList) newValue;
                    newValue = Activator.CreateInstance(extendedTypeProvider?.GetExtendedType(newValueType) ?? newValueType);
                    list.Add(newValue);
                }
                targetValue = newValue;
                yield return targetValue;
            }
        }

        private static IEnumerable<object> EnumerateDocument(TabularDataDocument rootDocument, IExtendedTypeProvider extendedTypeProvider, TabularDataDocument tabularDataDocument) {
            var type = rootDocument.DataType;
            // The root type comes from rootDocument, while the tree that fills it comes from
            // tabularDataDocument.
            var rootObject = Activator.CreateInstance(extendedTypeProvider.GetExtendedType(type));
            EvaluateDocumentTree(extendedTypeProvider, tabularDataDocument, new object[] { rootObject });
            yield return rootObject;
        }
    }
}
