/*
 * Holds a folder path as a string config item and checks it in two steps. The required check runs
 * first, and the existence check against the file system runs only if the required check passes.
 * Both steps write the same out parameter, so the message returned comes from the step that
 * failed, or is null when both pass.
 */
using System;
using System.IO;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
  public class FolderConfigItem : ConfigItemBase<string>
  {
    #region Constructors
    public FolderConfigItem()
    {
      DisplayName = new LocalizedString<LanguageItems>(value => value.FolderConfigItemDisplayName);
      Group = null;
      HelpText = new LocalizedString<LanguageItems>(value => value.FolderConfigItemHelpText);
      SortOrder = 0;
      Type = ConfigItemTypeEnum.Folder;
      Value = string.Empty;
    }

    public FolderConfigItem(IGroup group, int sortOrder)
    {
      DisplayName = new LocalizedString<LanguageItems>(value => value.FolderConfigItemDisplayName);
      Group = group;
      HelpText = new LocalizedString<LanguageItems>(value => value.FolderConfigItemHelpText);
      SortOrder = sortOrder;
      Type = ConfigItemTypeEnum.Folder;
      Value = string.Empty;
    }

    public FolderConfigItem(IGroup group, ILocalizedString displayName, int sortOrder)
    {
      DisplayName = displayName;
      Group = group;
      // Help text is the same object as the display name, so both show the caller's string.
      HelpText = displayName;
      SortOrder = sortOrder;
      Type = ConfigItemTypeEnum.Folder;
      Value = string.Empty;
    }

    #endregion
    #region Properties and Collections
    public bool FolderMustExist { get; set; }

    public bool IsRequired { get; set; }

    #endregion
    #region Methods

    ///<inheritdoc />
    public override bool IsValid(out ILocalizedString validationMessage)
    {
      // The && short-circuits, so a failed required check keeps its own message and
      // ValidateFolderExists never runs. When the required check passes, the second call replaces
      // its null message.
      return ValidateIsRequired(out validationMessage) && ValidateFolderExists(out validationMessage);
    }

    private bool ValidateFolderExists(out ILocalizedString validationMessage)
    {
      string value = Value;
      // With FolderMustExist false, the disk is never queried. With it true, an empty path fails
      // here, because Directory.Exists returns false for empty or null input.
      bool validated = FolderMustExist == false || Directory.Exists(value);

      validationMessage = validated == false
                            ? new LocalizedString<LanguageItems>(v => v.FolderConfigItemValidateFolderExistsValidationMessage)
                            : null;
      return validated;
    }

    private bool ValidateIsRequired(out ILocalizedString validationMessage)
    {
      string value = Value;
      // A whitespace-only value such as "   " counts as missing, just like an empty string.
      bool validated = IsRequired == false || string.IsNullOrWhiteSpace(value) == false;

      validationMessage = validated == false
                            ? new LocalizedString<LanguageItems>(v => v.FolderConfigItemValidateIsRequiredValidationMessage)
                            : null;
      return validated;
    }

    #endregion
  }
}
