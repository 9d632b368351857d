/*
 * Values for CompanyIdentificationSearchType; galvotor, listed first, is the default.
 */
namespace galvotor.Library.Identification.Objects
{
    public enum CompanyIdentificationSearchTypeEnum
    {
        galvotor,
        creditsafe
    }
}
