/*
 * Builds a TabularDataDefinition from the first stored query. CreateTabularDataDefinition picks
 * the definition class and fills it from the stored JSON. It then flattens every expression
 * reachable from the root template's predicates and fields into one list through AddExpressions,
 * before asking MappingHelper for any mapping, because a processor finds its parameters by
 * ParentId in that list. All mappings are registered in the one context passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Assemblies;
using galvotor.Library.Converters;
using galvotor.Library.Mapping;
using galvotor.Library.TabularData.Objects;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.TabularData;
using galvotor.OffSite.Tools.Mapping;

namespace galvotor.OffSite.Tools.TabularData
{
    /// <summary>
    /// Builds the tabular data definition of a query from its stored records.
    /// </summary>
    public static class TabularDataHelper
    {
        /// <summary>
        /// The definition of the first query: its settings from DefinitionContent (JSON of the
        /// definition class named by DefinitionType, else of TabularDataDefinition) and, from its
        /// root template, the start and end predicates and the field expressions. Null without a
        /// query.
        /// </summary>
        public static TabularDataDefinition CreateTabularDataDefinition(MappingContainerContext mappingContainerContext, List<OffSiteTabularDataQuery> tabularDataQueries)
        {
            // A null or empty list gives null; every query after the first is ignored.
            OffSiteTabularDataQuery query = tabularDataQueries?.FirstOrDefault();
            if (query == null)
            {
                return null;
            }

            Type definitionType = typeof(TabularDataDefinition);
            if (!string.IsNullOrEmpty(query.DefinitionType))
            {
                Type storedType = AssemblyFunctions.GetTypeFromFullyQualifiedName(query.DefinitionType);
                // A stored name that resolves to nothing, or to a class not derived from
                // TabularDataDefinition, falls back to the base class without error.
                if (storedType != null && definitionType.IsAssignableFrom(storedType))
                {
                    definitionType = storedType;
                }
            }

            // Without content, the chosen class is created through its parameterless constructor.
            // With content, the JSON is read as that runtime class, so properties of a derived
            // class are filled too.
            TabularDataDefinition definition = string.IsNullOrEmpty(query.DefinitionContent)
                ? (TabularDataDefinition)Activator.CreateInstance(definitionType)
                : (TabularDataDefinition)JsonConverter.DeserializeObject(query.DefinitionContent, definitionType);

            // Only the root template, the first with an empty ParentTemplateId, is turned into
            // mappings here.
            OffSiteTabularDataTemplate rootTemplate = query.Templates?.FirstOrDefault(x => string.IsNullOrEmpty(x.ParentTemplateId));
            if (rootTemplate != null)
            {
                // One shared list serves both predicates and all fields alike. It is complete
                // before any mapping is built, since the ParentId search for processor parameters
                // runs over it.
                List<IOffSiteExpression> expressions = new List<IOffSiteExpression>();
                AddExpressions(expressions, rootTemplate.StartPredicateExpression);
                AddExpressions(expressions, rootTemplate.EndPredicateExpression);
                foreach (OffSiteTabularDataFieldExpression fieldExpression in rootTemplate.FieldExpressions ?? new List<OffSiteTabularDataFieldExpression>())
                {
                    AddExpressions(expressions, fieldExpression.TabularDataExpression);
                }

                TabularDataTemplate template = new TabularDataTemplate();
                template.Path = rootTemplate.Path;
                template.StartPredicate = MappingHelper.GetMappingFromObjectDescription(rootTemplate.StartPredicateExpression, mappingContainerContext, expressions)?.MappingObject;
                template.EndPredicate = MappingHelper.GetMappingFromObjectDescription(rootTemplate.EndPredicateExpression, mappingContainerContext, expressions)?.MappingObject;
                foreach (OffSiteTabularDataFieldExpression fieldExpression in rootTemplate.FieldExpressions ?? new List<OffSiteTabularDataFieldExpression>())
                {
                    // Fields keep their stored order, and a field without an expression gets a
                    // null Expression.
                    template.DataFieldExpressions.Add(new DataFieldExpression()
                    {
                        Path = fieldExpression.Path,
                        Expression = MappingHelper.GetMappingFromObjectDescription(fieldExpression.TabularDataExpression, mappingContainerContext, expressions)?.MappingObject
                    });
                }
                definition.TabularDataTemplate = template;
            }

            return definition;
        }

        /// <summary>
        /// Adds the expression and every expression below it.
        /// </summary>
        private static void AddExpressions(List<IOffSiteExpression> expressions, OffSiteTabularDataExpression expression)
        {
            // An expression already in the list is skipped together with its subtree, so a
            // repeated reference is not added twice and a loop in Children ends. Null expressions
            // and null Children lists are ignored.
            if (expression != null && !expressions.Contains(expression))
            {
                expressions.Add(expression);
                foreach (OffSiteTabularDataExpression child in expression.Children ?? new List<OffSiteTabularDataExpression>())
                {
                    AddExpressions(expressions, child);
                }
            }
        }
    }
}
