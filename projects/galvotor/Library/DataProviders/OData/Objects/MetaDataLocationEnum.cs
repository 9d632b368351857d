/*
 * Enumerates the metadata source choices, each member carrying a LanguageDisplayName attribute as
 * its readable label, with UseDefault as zero.
 */
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.DataProviders.OData.Objects
{
    public enum MetaDataLocationEnum
    {
	    [LanguageDisplayName("Use default")]
		UseDefault = 0,
	    [LanguageDisplayName("File")]
		File = 1,
	    [LanguageDisplayName("Use file if exists, else download and use and save for next time")]
		UseFileIfExistsElseDownloadAndUseAndSaveForNextTime = 2
    }
}
