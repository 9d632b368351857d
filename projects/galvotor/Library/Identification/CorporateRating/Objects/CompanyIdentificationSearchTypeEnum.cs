/*
 * Declares a two-member enum whose members take the implicit values 0 and 1.
 */
namespace galvotor.Library.Identification.CorporateRating.Objects
{
    public enum CompanyIdentificationSearchTypeEnum
    {
        galvotor,
        creditsafe
    }
}
