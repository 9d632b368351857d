/*
 * Holds the data for one configuration group: its section, caption, sort order, an optional config
 * item container and a list of children. Configuration reads Section and SortOrder through IGroup
 * to build the section and group views and to order groups.
 */
using System.Collections.Generic;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
  /// <summary>Konfigurationsgruppe</summary>
  public class Group : IGroup, ISortable
  {
    /// <summary>
    /// Leaves every field at its default, so Section is null until assigned.
    /// </summary>
    public Group()
    { }

    /// <summary>
    /// Chains to the four-argument constructor with a null container.
    /// </summary>
    public Group(ISection section, ILocalizedString caption, int sortOrder)
      : this(section, caption, sortOrder, null)
    { }

    public Group(ISection section, ILocalizedString caption, int sortOrder, IConfigItemContainer configItemContainer)
    {
      Section = section;
      Caption = caption;
      SortOrder = sortOrder;
      ConfigItemContainer = configItemContainer;
    }

    private ISection section;
    private ILocalizedString caption;
    private int sortOrder;
    private IConfigItemContainer configItemContainer;
    private List<object> children;

    /// <inheritdoc />
    public ISection Section
    {
      get { return section; }
      set { section = value; }
    }

    /// <inheritdoc />
    public int SortOrder
    {
      get { return sortOrder; }
      set { sortOrder = value; }
    }

    /// <inheritdoc />
    public ILocalizedString Caption
    {
      get { return caption; }
      set { caption = value; }
    }
    
    /// <inheritdoc />
    public IConfigItemContainer ConfigItemContainer
    {
      get { return configItemContainer; }
      set { configItemContainer = value; }
    }

    /// <inheritdoc />
    public List<object> Children 
    {
      // Created lazily on first read, so the getter never returns null. After Children is set to
      // null, the next read creates a fresh empty list.
      get { return children ?? (children = new List<object>()); }
      set { children = value; }
    }
  }
}
