/*
 * Holds a list of selected ORM type names and resolves them against an OrmTypeInfoContainer to the
 * matching OrmTypeInfo objects. When no container is set, nothing resolves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
  public class OrmTypeInfoSelectionConfigItem : ConfigItemBase<List<string>>
  {
    public OrmTypeInfoSelectionConfigItem()
    {
      Type = ConfigItemTypeEnum.OrmTypeInfoSelection;
    }

    public bool MultiSelect { get; set; }
    public OrmTypeInfoContainer OrmTypeInfoContainer { get; set; }

    public IEnumerable<OrmTypeInfo> SelectedTypes
    {
      get
      {
        if (OrmTypeInfoContainer == null)
          return Enumerable.Empty<OrmTypeInfo>();

        List<string> selectedNames = Value;
        // Filtering is lazy, so the name check runs on enumeration. Names added later to that same
        // list are picked up. Names with no matching OrmTypeName in the container are simply
        // absent from the result.
        return OrmTypeInfoContainer.OrmTypeInfos.Where(typeInfo => selectedNames.Contains(typeInfo.OrmTypeName));
      }
    }

    public override List<string> Value
    {
      get
      {
        // A null value is replaced with a new empty list on read. Callers, including
        // SelectedTypes, therefore never see null, even after null is assigned through the setter.
        if (base.Value == null)
          base.Value = new List<string>();

        return base.Value;
      }
      set
      {
        base.Value = value;
      }
    }
  }
}
