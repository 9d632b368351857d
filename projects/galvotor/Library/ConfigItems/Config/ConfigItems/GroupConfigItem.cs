/*
 * Defines a config item of type Group whose string value starts empty. It adds no validation of
 * its own, so IsValid is whatever ConfigItemBase provides. The three constructors differ only in
 * whether a group, a sort order and a caller-supplied display name are set.
 */
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
  public class GroupConfigItem : ConfigItemBase<string>
  {
    #region Constructors
    public GroupConfigItem()
    {
      DisplayName = new LocalizedString<LanguageItems>(value => value.GroupConfigItemDisplayName);
      Group = null;
      HelpText = new LocalizedString<LanguageItems>(value => value.GroupConfigItemHelpText);
      SortOrder = 0;
      Type = ConfigItemTypeEnum.Group;
      Value = string.Empty;
    }

    public GroupConfigItem(IGroup group, int sortOrder)
    {
      DisplayName = new LocalizedString<LanguageItems>(value => value.GroupConfigItemDisplayName);
      Group = group;
      HelpText = new LocalizedString<LanguageItems>(value => value.GroupConfigItemHelpText);
      SortOrder = sortOrder;
      Type = ConfigItemTypeEnum.Group;
      Value = string.Empty;
    }

    public GroupConfigItem(IGroup group, ILocalizedString displayName, int sortOrder)
    {
      DisplayName = displayName;
      Group = group;
      // The supplied display name also serves as help text, replacing the localized group help
      // string used by the other constructors.
      HelpText = displayName;
      SortOrder = sortOrder;
      Type = ConfigItemTypeEnum.Group;
      Value = string.Empty;
    }

    #endregion
  }
}
