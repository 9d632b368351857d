/*
 * Validates disk transfer settings by adding a destination folder check to the base profile
 * validation. The path check runs only when base validation has passed. Every message it creates
 * is tied to the DestinationFolder property, so an editor can show it beside that field. The
 * exception raised by Path.GetFullPath decides which message is used.
 */
using galvotor.Library.Generics;

using System;
using System.IO;
using System.Linq.Expressions;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Base;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.Language;

namespace galvotor.Common.Profile.ProfileManagers
{
    public class DiskTransferSettingsManager : ProfileManagerBase<DiskTransferSettings>
    {

        public DiskTransferSettingsManager(IProfileObjectEditor editor, string contractProductId) : base(contractProductId, editor)
        {
        }

        public DiskTransferSettingsManager(IProfileObjectEditor editor) : base(null, editor)
        {
        }

        public override ProfileValidationResult Validate(object profileObject)
        {
            ProfileValidationResult result = base.Validate(profileObject);

            // Skipping the path check on an already invalid profile keeps one failure from
            // producing a second message.
            if (result.IsValid)
            {
                var diskTransferSettings = Cast(profileObject);
                var message = ValidatePath(diskTransferSettings);

                if (message != null)
                {
                    result.ProfileValidationMessages.Add(message);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when the path is acceptable; otherwise it returns one message. Example: an
        /// empty string makes GetFullPath throw ArgumentException and gives EmptyPath. A
        /// well-formed missing folder with CreateDestinationFolder false gives PathDoesNotExist.
        /// </summary>
        private static ProfileValidationMessage ValidatePath(DiskTransferSettings diskTransferSettings)
        {
            ProfileValidationMessage result = null;
            var diskTransferSettingsDestinationFolderPropertyInfo = ReflectionHelper.PropertyInfoFromExpr((DiskTransferSettings x) => x.DestinationFolder);

            try
            {
                // GetFullPath throws ArgumentException for empty, whitespace or malformed paths.
                // It also throws ArgumentNullException, a subclass, for null, so null lands in the
                // first catch.
                var path = Path.GetFullPath(diskTransferSettings.DestinationFolder);

                // When the folder will be created at transfer time, its absence is not an error.
                if (!diskTransferSettings.CreateDestinationFolder && Directory.Exists(path)==false)
                {
                    result = new ProfileValidationMessage(LanguageManager.GetLanguageItemTranslation((LanguageItems x) => x.DiskTransferSettingsManagerPathDoesNotExist), diskTransferSettingsDestinationFolderPropertyInfo);
                }
            }
            catch (ArgumentException)
            {
                // Null, empty and whitespace values all count as an empty path; any other argument
                // failure is treated as bad characters.
                if (string.IsNullOrWhiteSpace(diskTransferSettings.DestinationFolder))
                {
                    result = new ProfileValidationMessage(LanguageManager.GetLanguageItemTranslation((LanguageItems x) => x.DiskTransferSettingsManagerEmptyPath), diskTransferSettingsDestinationFolderPropertyInfo);
                }
                else
                {
                    result = new ProfileValidationMessage(LanguageManager.GetLanguageItemTranslation((LanguageItems x) => x.DiskTransferSettingsManagerInvalidCharactersInPath), diskTransferSettingsDestinationFolderPropertyInfo);
                }
            }
            catch (Exception)
            {
                // Other failures, such as NotSupportedException or PathTooLongException from
                // GetFullPath, fall through to the generic invalid path message.
                result = new ProfileValidationMessage(LanguageManager.GetLanguageItemTranslation((LanguageItems x) => x.DiskTransferSettingsManagerInvalidPath), diskTransferSettingsDestinationFolderPropertyInfo);
            }

            return result;
        }
    }
}
