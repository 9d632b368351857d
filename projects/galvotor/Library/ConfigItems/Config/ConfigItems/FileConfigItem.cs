/*
 * Config item holding a file path, validated by two optional rules: IsRequired rejects a blank
 * path, and FileMustExist requires the file to exist on disk.
 */
using galvotor.Library.Language.Objects;
using System;
using System.IO;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public class FileConfigItem : ConfigItemBase<string>
    {
        private bool _fileMustExist;
        private bool _isRequired;

        public FileConfigItem() : base()
        {
            Type = ConfigItemTypeEnum.File;
            Value = string.Empty;
        }

        /// <summary>
        /// The one localized string serves as both the display name and the help text.
        /// </summary>
        public FileConfigItem(Group group, ILocalizedString localizedString, int sortOrder) : base()
        {
            DisplayName = localizedString;
            this.Group = group;
            HelpText = localizedString;
            SortOrder = sortOrder;
            Type = ConfigItemTypeEnum.File;
            Value = string.Empty;
        }

        public bool FileMustExist
        {
            get
            {
                return _fileMustExist;
            }
            set
            {
                _fileMustExist = value;
            }
        }

        public bool IsRequired
        {
            get
            {
                return _isRequired;
            }
            set
            {
                _isRequired = value;
            }
        }

        public override bool IsValid(out ILocalizedString validationMessage)
        {
            // The && stops at the first failing rule, so the reported message is that rule's.
            // Example: with IsRequired false, FileMustExist true and an empty path, the first rule
            // passes and the second fails, because File.Exists returns false for an empty path.
            return IsFilePathNotEmpty(out validationMessage) && IsFilePathValid(out validationMessage);
        }

        /// <summary>
        /// if FileMustExist is true it checks if the file actually exists
        /// </summary>
        private bool IsFilePathValid(out ILocalizedString validationMessage)
        {
            var fileName = this.Value;
            // File.Exists returns false, rather than throwing, for null, empty or malformed paths,
            // and also for a path that names a directory.
            bool result = FileMustExist == false || File.Exists(fileName);

            validationMessage = result ? null : new LocalizedString<LanguageItems>(lang => lang.FileConfigItemValidateFileExistsValidationMessage);

            return result;
        }

        /// <summary>
        /// checks if IsRequired is true, and if the Value is not empty
        ///</summary>
        private bool IsFilePathNotEmpty(out ILocalizedString validationMessage)
        {
            var fileName = this.Value;
            // A path of only whitespace counts as empty.
            bool result = IsRequired == false || string.IsNullOrWhiteSpace(fileName) == false;

            validationMessage = (result) ? null : new LocalizedString<LanguageItems>(lang => lang.FileConfigItemValidateIsRequiredValidationMessage);
            return result;
        }

    }
}
