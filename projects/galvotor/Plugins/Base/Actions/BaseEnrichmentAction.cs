using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Mapping;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.Plugins.Base.Mappers;

namespace galvotor.Plugins.Base.Actions
{
	/// <summary>
	/// Base for enrichment actions: picks a template per fact object through mappings merged along
	/// the config container parents, and renders a report from it.
	/// </summary>
	public abstract class BaseEnrichmentAction : BaseAction, IEnrichmentAction
	{

		/// <summary>
		/// Keyed by mapping container name; a merged mapping is built once per action instance and
		/// reused on later calls.
		/// </summary>
		private Dictionary<string, MappingContainer> _mappingContainersFromTemplateAndActionMapping = new Dictionary<string, MappingContainer>();

		protected BaseEnrichmentAction()
		{

		}

		/// <summary>
		/// Id of the action whose data this action enriches; none unless a plugin sets it.
		/// </summary>
		public virtual string SourceActionId { get; set; }

		/// <summary>
		/// Returns the template name the mapping yields for the given facts, or null when no
		/// mapping exists or it yields an empty template.
		/// </summary>
		internal string GetTemplateForTemplateAndActionMapping<T>(string mappingContainerName, T factsForDynamicResolve)
		{
			// Only containers with a mapping linked to this action get cached, so a miss is looked
			// up again on every call.
			MappingContainer mapping = null;

			// Zoek eerst de mappings die binnen deze actie zijn aangemaakt
			if (!_mappingContainersFromTemplateAndActionMapping.TryGetValue(mappingContainerName, out mapping))
			{
				// Zoek hier de container
				var container = _ContractService.MappingRegistrationService.ConfigItemContainerHolders.Where(k => k.ConfigItemContainer.Id == mappingContainerName).FirstOrDefault();

				// Zoek hier de mapping voor template selectie van de actie op
				mapping = _ContractService.MappingRegistrationService.MappingContainers.Where(k => k.ConfigItemContainerId == mappingContainerName && k.LinkedConfigItemContainerId == Id)?.FirstOrDefault()?.MappingContainer;
				// When the container has no mapping linked to this action, the parents are not
				// consulted and null is returned.
				if (mapping != null)
				{
					// Kijk naar de parent, want mappings en filters welke niet bestaan in de child bestaan in ieder geval mogelijk in de parent.
					List<MappingContainer> mappingContainerHierarchy = new List<MappingContainer>();
					// Index 0 is the container itself; parents follow in order up the chain,
					// skipping levels without a mapping linked to this action.
					mappingContainerHierarchy.Add(mapping);
					// Throws when no holder matches the container name, because container is then
					// null.
					var currentContainer = container.ConfigItemContainer.Parent;
					while (currentContainer != null)
					{
						// Each level only counts if its mapping is linked to this same action Id.
						var containerHolder = _ContractService.MappingRegistrationService.MappingContainers.Where(k => k.ConfigItemContainerId == currentContainer.Id && k.LinkedConfigItemContainerId == Id)?.FirstOrDefault()?.MappingContainer;
						if (containerHolder != null)
						{
							mappingContainerHierarchy.Add(containerHolder);
						}
						currentContainer = currentContainer.Parent;
					}

					// maak de mapping
					var tempMapping = mapping.MappingContainerContext.CreateMappingContainer(mapping.Name, mapping.MappingContainerType);
					// Relationship types come only from the child mapping, never from the parents.
					tempMapping.RelationShipsTypes.AddRange(mapping.RelationShipsTypes);
					// One merged entry per destination name found anywhere in the chain, so a
					// destination defined only in a parent still gets mapped.
					foreach (var destinationNameDistinct in mappingContainerHierarchy.SelectMany(l => l.Mappings).Select(l => l.Destination.MappingObject.ObjectValue).Distinct())
					{
						Mappings mappingForDestinationName = null;

						// geef precedence aan de deepest child
						for (int indexer = mappingContainerHierarchy.Count() - 1; indexer >= 0; indexer--)
						{
							var parentMapping = mappingContainerHierarchy[indexer].Mappings.Where(k => k.Destination.MappingObject.ObjectValue == destinationNameDistinct).FirstOrDefault();
							if (parentMapping != null)
							{
								mappingForDestinationName = parentMapping;
							}
						}

						// voeg de mapping toe
						if (mappingForDestinationName != null)
						{
							// The mapping object itself is added, not a copy, so it is shared with
							// its source container.
							tempMapping.Mappings.Add(mappingForDestinationName);
						}
					}

					// voeg tijdelijke mapping toe aan lokale container met mappings
					_mappingContainersFromTemplateAndActionMapping.Add(mappingContainerName, tempMapping);

					// gebruik de nieuwe mapping
					mapping = tempMapping;
				}
			}

			// Check of er een mapping is
			if (mapping != null)
			{
				// A new mapper is made per call; only the merged mapping is cached.
				BaseMapper<T, galvotor.OffSite.Objects.Templates.TemplateSelectionObject> mappingService = new BaseMapper<T, galvotor.OffSite.Objects.Templates.TemplateSelectionObject>(this, this._ContractService);
				var result = mappingService.ApplyMapping(mapping, null, factsForDynamicResolve);

				// wanneer er eentje is, rapporteer
				if (!string.IsNullOrEmpty(result?.Template))
				{
					return result.Template;
				}
			}
			return null;
		}

		/// <summary>
		/// Each entry is [template name, report object]; a report that came back null is still
		/// stored, so a failed lookup is not retried.
		/// </summary>
		private List<object[]> _templateReportObjectBinding = new List<object[]>();
		/// <summary>
		/// Returns the rendered report stream for data, or null when no template is chosen or no
		/// report could be built.
		/// </summary>
		protected Stream GetTemplateReport<T>(string connectedActionId, T data)
		{
			string templateName = GetTemplateForTemplateAndActionMapping(connectedActionId, data);
			if (!string.IsNullOrEmpty(templateName))
			{

				// Linear scan by template name, so it assumes few distinct templates per action
				// instance.
				object[] templateReportObjectBinding = _templateReportObjectBinding.Where(k => (string)k[0] == templateName).FirstOrDefault();
				if (templateReportObjectBinding == null)
				{
					templateReportObjectBinding = new object[2];
					templateReportObjectBinding[0] = templateName;
					OffSite.Objects.OffSite.OffSiteContractTemplate template = _ContractService.GetTemplates().Where(k => k.Id == templateName).FirstOrDefault();
					// A style for the current contract takes precedence; the style with a null
					// ContractId serves as fallback.
					OffSite.Objects.OffSite.OffSiteContractTemplateStyle style = _ContractService.GetTemplateStyles().Where(k => k.ContractId == this._ContractService.ContractId).FirstOrDefault();
					if (style == null)
					{
						style = _ContractService.GetTemplateStyles().Where(k => k.ContractId == null).FirstOrDefault();
					}
					templateReportObjectBinding[1] = _ContractService.GetReportFromContractTemplate(template, style);

					_templateReportObjectBinding.Add(templateReportObjectBinding);
				}

				if (templateReportObjectBinding?[1] != null)
				{
					// The data is wrapped in a single-item list, so the report always renders
					// exactly one record.
					return _ContractService.GetTemplateReport(templateReportObjectBinding[1], new List<object>() { data });
				}
			}
			return null;
		}

	}
}
