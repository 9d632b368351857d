using galvotor.Library.Identification.CorporateRating.Objects;

namespace galvotor.Library.SynchronizationObjects.CompanyIdentification
{
    /// <summary>
    /// A company identification search as uploaded to the corporate-rating service.
    /// </summary>
    public class dtoCompanyIdentificationSearch : CompanyIdentificationSearch
    {
    }
}
