/*
 * Turns a document into one new object of the definition's DataType. The instance starts as the
 * target list. Each document level either keeps its parents as targets when Path is empty or
 * selects targets along Path. It then writes its data fields onto the last target through
 * reflected property chains and recurses into child documents, passing those targets as their
 * parents.
 */
using galvotor.Library.Mapping.Helpers;
using galvotor.Library.Reflection;
using galvotor.Library.TabularData.Helper;
using galvotor.Library.TabularData.Objects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galvotor.Library.TabularData.Evaluators
{
    public partial class TabularDataDocumentEvaluator
    {
        public TabularDataDocumentEvaluator()
        {
        }

        public static IEnumerable EvaluateDocument(IExtendedTypeProvider extendedTypeProvider, TabularDataDefinition definition, TabularDataDocument document)
        {
            // Activator.CreateInstance needs a public parameterless constructor on DataType.
            object newObject = Activator.CreateInstance(definition.DataType);

            EvaluateDocumentTree(extendedTypeProvider, document, new[] { newObject });

            yield return newObject;
        }

        private static void EvaluateDocumentTree(IExtendedTypeProvider extendedTypeProvider, TabularDataDocument document, object[] parents)
        {
            object[] targets;
            string path = document.TabularDataTemplate.Path;
            if (string.IsNullOrEmpty(path))
            {
                targets = parents;
            }
            else
            {
                targets = SelectPathValues(extendedTypeProvider, parents, path).ToArray();
            }

            // Fields go only to the last target, not to every selected one.
            object target = targets.Last();
            foreach (var field in document.DataFields)
            {
                // Each field's Path is resolved to a property chain on the target's runtime type,
                // and the value is set along that chain from depth 0.
                MappingReflectionHelper.SetValueToPropertiesList(GetPropertyPath(target.GetType(), field.Path, extendedTypeProvider), target, field.Value, 0, null, null);
            }

            foreach (var childDocument in document.Documents)
            {
                // Children get all targets, so their own Path is resolved from each of them.
                EvaluateDocumentTree(extendedTypeProvider, childDocument, targets);
            }
        }

        /// <summary>
        /// Only the objects that already exist along the path; EvaluateDocumentTree uses
        /// SelectPathValues, which creates the missing ones.
        /// </summary>
        private static IEnumerable<object> SelectExistingPathValues(IExtendedTypeProvider extendedTypeProvider, object[] parents, string pathString)
        {
            foreach (var parent in parents)
            {
                object current = parent;
                foreach (var property in GetPropertyPath(parent.GetType(), pathString, extendedTypeProvider))
                {
                    if (current == null) break;
                    current = property.GetValue(current);
                }

                if (current != null)
                {
                    yield return current;
                }
            }
        }

        private static List<PropertyInfo> GetPropertyPath(Type parentObjectType, string path, IExtendedTypeProvider extendedTypeProvider)
        {
            // Rejoins the parsed nodes with '.' before the cached property lookup on the parent
            // type.
            List<PathNode> pathNodes = PathHelper.Parse(path);
            string pathString = String.Join(".", pathNodes.Select(x => x.GetString()));

            return CachedReflectionFunctions.GetPropertiesFromPath(parentObjectType, pathString, extendedTypeProvider, null);
        }
    }
}
