/*
 * Maps the synchronization service's theme file type onto the program's enum member of the same
 * name, with one case for each of the three logo kinds.
 */
using System;
using galvotor.Common.Objects.Account.Enums;
using SynchronizationService = galvotor.Library.WcfClientManager.SynchronizationService;

namespace galvotor.Common.WCFClients
{
    /// <summary>
    /// Converts the synchronization service's enums into the program's own.
    /// </summary>
    public class CommonConverter
    {
        public ThemeFileTypeEnum ConvertThemeFileType(SynchronizationService.ThemeFileTypeEnum themeFileType)
        {
            switch (themeFileType)
            {
                case SynchronizationService.ThemeFileTypeEnum.SmallLogo:
                    return ThemeFileTypeEnum.SmallLogo;
                case SynchronizationService.ThemeFileTypeEnum.LargeLogo:
                    return ThemeFileTypeEnum.LargeLogo;
                case SynchronizationService.ThemeFileTypeEnum.PrintLogo:
                    return ThemeFileTypeEnum.PrintLogo;
                default:
                    // Any other value throws ArgumentOutOfRangeException carrying that value, so
                    // an unmapped service member never silently becomes a logo type.
                    throw new ArgumentOutOfRangeException(nameof(themeFileType), themeFileType, null);
            }
        }
    }
}
