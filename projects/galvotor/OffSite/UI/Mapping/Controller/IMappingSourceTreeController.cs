/*
 * Declares what a mapping source tree asks of its controller: lists of TypeDescriptorModel by
 * category, the descriptor for a NavigationPropertyModel, an editable flag, a preview row limit,
 * data lists, relationship types and a Type-to-Type lookup.
 */
using System.Collections.Generic;
using galvotor.OffSite.UI.Mapping.Model;
using System;

namespace galvotor.OffSite.UI.Mapping.Controller {
	public interface IMappingSourceTreeController {
		IEnumerable<TypeDescriptorModel> GetFixedValueTypes();

		IEnumerable<TypeDescriptorModel> GetSettings();

		IEnumerable<TypeDescriptorModel> GetTemplates();

		IEnumerable<TypeDescriptorModel> GetProcessors();

		IEnumerable<TypeDescriptorModel> GetUseValueTypeDescriptor();

		TypeDescriptorModel GetTypeDescriptorModelForNavigationPropertyModel(NavigationPropertyModel navigationProperty);

		bool IsEditable();

		int MaxPreviewDataResultCount {
			get;
		}

		List<System.Collections.IEnumerable> GetData();

		Type GetActualType(Type type);

		IEnumerable<RelationShipsTypeModel> GetRelationShipsTypes();
	}
}
