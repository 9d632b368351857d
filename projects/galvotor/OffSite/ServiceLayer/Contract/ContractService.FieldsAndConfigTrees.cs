/*
 * Works out which ORM fields the active mapping configuration touches, and gives contract-scoped
 * shortcuts for loading configuration trees. GetSourceFields and GetImportedFields both limit
 * themselves to active mapping containers used by enabled enrichment actions or by the caller's
 * action names, but only when a name list is given. GetSourceFields builds its list in ordered
 * passes: dimension destination fields and mapping sources, then destination fields of ORM types
 * already present, then filter fields, and finally key, context and list-valued fields of every
 * type gathered. While walking, these passes register ORM types in OrmTypeInfoContainer, and the
 * final lookup by type name depends on that. The four configuration methods forward to
 * GetConfigurations, each supplying a different subset of its filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Common.Objects.IoC;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Generics;
using galvotor.Library.Mapping;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Reflection;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using IContractService = galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.Common.Objects;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService
    {
        /// <summary>
        /// Gets the source fields.
        /// </summary>
        /// <param name="listOfActionsToCheck">The list of actions to check.</param>
        /// <param name="alreadyProcessed">The already processed.</param>
        /// <returns></returns>
        public IList<IField> GetSourceFields(List<string> listOfActionsToCheck, IList<IField> alreadyProcessed = null)
        {
            // When a list is passed in, that same list is filled in place and returned, so the
            // caller's collection grows; with null a fresh list is used.
            IList<IField> result = alreadyProcessed ?? new List<IField>();
            // Names are runtime type names of the enabled enrichment actions; IsEnabled.Value
            // throws InvalidOperationException if an action's IsEnabled has no value.
            var actions = this.mappingRegistrationService.GetEnrichmentActions().Where(a => a.IsEnabled.Value)
                .Select(a => a.GetType().Name).ToList();
            // Resolves the property name once from the expression, so the key-field pass below can
            // compare PropertyInfo names against it.
            string propertyName = ReflectionHelper.GetPropertyNameFromExpression<IContainsCreatedByContextId>((i) => i.CreatedByContextId);
            List<string> actionsWithData = new List<string>();
            if (listOfActionsToCheck != null)
            {
                // Example: enabled actions ["A"] and a caller list ["B", "A"] give ["A", "B"], so
                // containers used by either kind of action qualify.
                actionsWithData = actions.Union(listOfActionsToCheck).Distinct().ToList();
            }
            else
            {
                actionsWithData = actions;
            }

            foreach (var mappingContainer in MappingRegistrationService.MappingContainers.Where(x => x.IsActive))
            {
                // With a null action list every active container is taken and actionsWithData is
                // not consulted at all.
                if (listOfActionsToCheck == null || IsMappingContainerUsedInActions(actionsWithData, mappingContainer.Name))
                {
                    foreach (var mapping in mappingContainer.MappingContainer.Mappings.Where(m => m.IsActive))
                    {
                        // The bitwise test passes when IsDimension is among the flags, e.g.
                        // IsDimension combined with another flag still matches; IsAssignableFrom
                        // also admits subclasses of OrmTypeInfoMappingObject.
                        if ((mapping.MappingFlags & MappingFlags.IsDimension) == MappingFlags.IsDimension && typeof(OrmTypeInfoMappingObject).IsAssignableFrom(mapping.Destination.MappingObject.GetType()))
                        {
                            var properties = CachedReflectionFunctions.GetPropertiesFromPath(mapping.Destination.MappingObject.ObjectType.TypeHolder, mapping.Destination.MappingObject.ObjectValue);
                            foreach (PropertyInfo propInfo in properties)
                            {
                                // The ORM type of the property's reflected type is fetched, and
                                // registered if needed; only its fields bound to exactly this
                                // PropertyInfo are kept.
                                List<OrmField> ormFieldsFromPropInfo =
                                    OrmTypeInfoContainer.TryGetAndRegisterOrmType(propInfo.ReflectedType).OrmFields.Where(x => x.GetProperty() == propInfo).ToList();
                                foreach (var ormField in ormFieldsFromPropInfo)
                                {
                                    if (ormField != null && !result.Contains(ormField))
                                    {
                                        result.Add(ormField);
                                    }
                                }
                            }
                        }
                        // Source fields are collected for every active mapping, dimension or not.
                        foreach (var source in mapping.SourceRootedFields)
                        {
                            if (source != null && !result.Contains(source))
                            {
                                result.Add(source);
                            }
                        }
                    }
                }
            }

            // This second walk must follow the first, because it only expands ORM types already
            // represented in result by the first pass or by alreadyProcessed.
            foreach (var mappingContainer in MappingRegistrationService.MappingContainers.Where(x => x.IsActive))
            {
                if (listOfActionsToCheck == null || IsMappingContainerUsedInActions(actionsWithData, mappingContainer.Name))
                {
                    foreach (var mapping in mappingContainer.MappingContainer.Mappings.Where(m => m.IsActive))
                    {
                        if (typeof(OrmTypeInfoMappingObject).IsAssignableFrom(mapping.Destination.MappingObject.GetType()))
                        {
                            var ormType = OrmTypeInfoContainer.TryGetAndRegisterOrmType(((OrmTypeInfoMappingObject)mapping.Destination.MappingObject).OrmTypeInfoType);
                            
                            // Example: if result holds a field of type "X", all destination
                            // properties of mappings targeting "X" are added; types with no field
                            // yet are skipped.
                            if (result.Any(x => x.OrmTypeName == ormType.OrmTypeName))
                            {
                                var properties = CachedReflectionFunctions.GetPropertiesFromPath(mapping.Destination.MappingObject.ObjectType.TypeHolder, mapping.Destination.MappingObject.ObjectValue);
                                foreach (PropertyInfo propInfo in properties)
                                {
                                    // registers the containing type in the container
                                    OrmTypeInfoContainer.TryGetAndRegisterOrmType(propInfo.ReflectedType);
                                    // Fields are matched against the destination ORM type's own
                                    // field list, not the reflected type's.
                                    var tmpOrmType = ormType.OrmFields.Where(x => x.GetProperty() == propInfo).ToList();
                                    foreach (var ormField in tmpOrmType)
                                    {
                                        if (ormField != null && !result.Contains(ormField))
                                        {
                                            result.Add(ormField);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Filter fields are added regardless of the action list.
            foreach (var filter in MappingRegistrationService.FilterConfigItems.Where(f => f.IsActive))
            {
                foreach (var source in filter.RootedFields)
                {
                    if (source != null && !result.Contains(source))
                    {
                        result.Add(source);
                    }
                }
            }
            // there is ugly hardcoded for needed parameters
            // add primary keys
            var alreadyProcessedOrmTypes = result.Select(x => x.OrmTypeName).ToList().Distinct();
            foreach (var item in alreadyProcessedOrmTypes)
            {
                // Lookup is by name among registered types; a type never registered yields null
                // and all of its key fields are skipped.
                var ormType = OrmTypeInfoContainer.OrmTypeInfos.Where(x => x.OrmTypeName == item)
                    .FirstOrDefault();
                if (ormType != null)
                {
                    // Foreign-key column fields are added so related rows can be joined.
                    foreach (var foreignKey in ormType.ForeignKeys)
                    {
                        foreach (var ormField in foreignKey.Fields)
                        {
                            if (!result.Contains(ormField))
                            {
                                result.Add(ormField);
                            }
                        }
                    }

                    Type interfaceContainsCreatedByContextId = typeof(IContainsCreatedByContextId);
                    if (interfaceContainsCreatedByContextId.IsAssignableFrom(ormType.ActualType))
                    {
                        // Only a string-typed field whose property carries the name resolved at
                        // the start qualifies.
                        var field = ormType.OrmFields.Where(x => x.GetProperty().PropertyType == typeof(string) && x.GetProperty().Name == propertyName).FirstOrDefault();
                        if (field != null && !result.Contains(field))
                        {
                            result.Add(field);
                        }
                    }

                    // Properties whose type is List<OrmField> or derives from it are found on the
                    // CLR type, and the ORM fields bound to them are added.
                    foreach (var prop in ormType.ActualType.GetProperties().Where(p => typeof(List<OrmField>).IsAssignableFrom(p.PropertyType)))
                    {
                        foreach (var ormField in ormType.OrmFields.Where(f => f.GetProperty() == prop))
                        {
                            if (ormField != null && !result.Contains(ormField))
                            {
                                result.Add(ormField);
                            }
                        }
                    }
                }
                if (ormType != null && ormType.PrimaryKey != null)
                {
                    // Primary-key fields are added only when the type defines a primary key; null
                    // entries are skipped.
                    foreach (OrmField item2 in ormType.PrimaryKey.Fields)
                    {
                        if (item2 != null && !result.Contains(item2))
                        {
                            result.Add(item2);
                        }
                    }
                }
                if (ormType != null && typeof(IContainsCreatedByContextId).IsAssignableFrom(ormType.ActualType))
                {
                    // Uses nameof for the same string-typed CreatedByContextId match; the Contains
                    // check keeps the list from taking a field twice.
                    var field = ormType.OrmFields.Where(o => o.GetProperty().PropertyType == typeof(string) && o.GetProperty().Name == nameof(IContainsCreatedByContextId.CreatedByContextId)).FirstOrDefault();
                    if (field != null && !result.Contains(field))
                    {
                        result.Add(field);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the imported fields.
        /// </summary>
        /// <param name="listOfActionsToCheck">The list of actions to check.</param>
        /// <returns></returns>
        public IList<IField> GetImportedFields(List<string> listOfActionsToCheck)
        {
            // A fresh list on every call; unlike GetSourceFields, no seed list is accepted.
            List<IField> result = new List<IField>();
            var actions = this.mappingRegistrationService.GetEnrichmentActions().Where(a => a.IsEnabled.Value)
                .Select(a => a.GetType().Name).ToList();
            List<string> actionsWithData = new List<string>();

            string propertyName = ReflectionHelper.GetPropertyNameFromExpression<IContainsCreatedByContextId>((i) => i.CreatedByContextId);
            if (listOfActionsToCheck != null)
            {
                actionsWithData = actions.Union(listOfActionsToCheck).Distinct().ToList();
            }
            else
            {
                actionsWithData = actions;
            }
            Type orTypeMapingObjecttype = typeof(OrmTypeInfoMappingObject);
            // Container filtering follows the same rule as in GetSourceFields.
            foreach (var mappingContainer in MappingRegistrationService.MappingContainers.Where(x => x.IsActive).ToList())
            {
                if (listOfActionsToCheck == null || IsMappingContainerUsedInActions(actionsWithData, mappingContainer.Name))
                {
                    foreach (var mapping in mappingContainer.MappingContainer.Mappings.Where(x => x.IsActive))
                    {
                        // Exact type equality, so destinations using a subclass of
                        // OrmTypeInfoMappingObject are ignored here, unlike the IsAssignableFrom
                        // checks in GetSourceFields.
                        if (orTypeMapingObjecttype == mapping.Destination.MappingObject.GetType())
                        {
                            var dataCollector = (OrmTypeInfoMappingObject)mapping.Destination.MappingObject;
                            // The destination's rooted field is the imported field itself; it is
                            // added once and null is skipped.
                            if (dataCollector.RootedField != null && !result.Contains(dataCollector.RootedField))
                            {
                                result.Add(dataCollector.RootedField);
                            }
                            Type interfaceContainsCreatedByContextId = typeof(IContainsCreatedByContextId);
                            // The check is made against the destination's CLR type, and for such
                            // types the string CreatedByContextId field is also imported.
                            if (interfaceContainsCreatedByContextId.IsAssignableFrom(mapping.Destination.MappingObject.ObjectType.TypeHolder))
                            {
                                // Registers the destination type if needed, and a null result is
                                // tolerated.
                                var ormType = ormTypeInfoContainer.TryGetAndRegisterOrmType(mapping.Destination.MappingObject.ObjectType.TypeHolder);
                                if (ormType != null)
                                {
                                    var field = ormType.OrmFields.Where(x => x.GetProperty().PropertyType == typeof(string) && x.GetProperty().Name == propertyName).FirstOrDefault();
                                    if (field != null && !result.Contains(field))
                                    {
                                        result.Add(field);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Gets the configurations by contract and contract product id.
        /// </summary>
        /// <param name="contractId">The contract id.</param>
        /// <param name="contractProductId">The contract product identifier.</param>
        /// <returns></returns>
        public List<OffSiteConfigTree> GetConfigurationsByContractAndContractProductId(string contractId, string contractProductId)
        {
            // The second argument is passed as null positionally, and contractProductId goes
            // third.
            return GetConfigurations(contractId, null, contractProductId);
        }
        /// <summary>
        /// Gets the configurations by contract and product id.
        /// </summary>
        /// <param name="contractId">The contract id.</param>
        /// <param name="productId">The product id.</param>
        /// <returns></returns>
        public List<OffSiteConfigTree> GetConfigurationsByContractAndProductId(string contractId, string productId)
        {
            // Any parameters not named take GetConfigurations' defaults.
            return GetConfigurations(contractId, productId: productId);
        }

        /// <summary>
        /// Gets the configurations by contract identifier.
        /// </summary>
        /// <param name="contractId">The contract identifier.</param>
        /// <returns></returns>
        public List<OffSiteConfigTree> GetConfigurationsByContractId(string contractId)
        {
            // Only the contract filter is supplied.
            return GetConfigurations(contractId: contractId);
        }

        /// <summary>
        /// Gets the configurations by contract identifier and parent identifier.
        /// </summary>
        /// <param name="contractId">The contract identifier.</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <returns></returns>
        public List<OffSiteConfigTree> GetConfigurationsByContractIdAndParentId(string contractId, string parentId)
        {
            // Narrows the contract's configurations to those under the given parent.
            return GetConfigurations(contractId: contractId, parentId: parentId);
        }
    }
}
