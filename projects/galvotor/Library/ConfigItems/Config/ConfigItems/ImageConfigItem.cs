/*
 * Stores an image as a byte-array config item. It starts from an empty array rather than null, and
 * its validation is a single required check.
 */
using System;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
  public class ImageConfigItem : ConfigItemBase<byte[]>
  {
    #region Constructors

    public ImageConfigItem()
    {
      DisplayName = new LocalizedString<LanguageItems>(value => value.ImageConfigItemDisplayName);
      Group = null;
      HelpText = new LocalizedString<LanguageItems>(value => value.ImageConfigItemHelpText);
      SortOrder = 0;
      Type = ConfigItemTypeEnum.Image;
      // A new item therefore passes validation unless IsRequired is set, because the array is
      // empty but not null.
      Value = new byte[0];
    }
    public ImageConfigItem(IGroup group, int sortOrder)
    {
      DisplayName = new LocalizedString<LanguageItems>(value => value.ImageConfigItemDisplayName);
      Group = group;
      HelpText = new LocalizedString<LanguageItems>(value => value.ImageConfigItemHelpText);
      SortOrder = sortOrder;
      Type = ConfigItemTypeEnum.Image;
      Value = new byte[0];
    }

    /// <summary>
    /// Unlike the other two constructors, this one takes the concrete Group class rather than
    /// IGroup. The given string becomes both display name and help text.
    /// </summary>
    public ImageConfigItem(Group group, ILocalizedString localizedString, int sortOrder)
    {
      DisplayName = localizedString;
      Group = group;
      HelpText = localizedString;
      SortOrder = sortOrder;
      Type = ConfigItemTypeEnum.Image;
      Value = new byte[0];
    }

    #endregion
    #region Properties and Collections

    public bool IsRequired { get; set; }
    public bool ContentType { get; set; }

    #endregion
    #region Methods

    ///<inheritdoc />
    public override bool IsValid(out ILocalizedString validationMessage)
    {
      return ValidateIsRequired(out validationMessage);
    }

    private bool ValidateIsRequired(out ILocalizedString validationMessage)
    {
      
      // Null always fails; the default empty array fails only when IsRequired is set. ContentType
      // does not affect the result.
      bool validated = Value != null && (!IsRequired || Value.Length > 0);

      // On failure, the message reuses the folder item's required-validation text from
      // LanguageItems, because no image-specific entry is referenced.
      validationMessage = validated == false
        ? new LocalizedString<LanguageItems>(v => v.FolderConfigItemValidateIsRequiredValidationMessage)
        : null;

      return validated;
    }

    #endregion
  }
}
