/*
 * Maps a company search request from the general identification objects onto the corporate
 * rating's own CompanyIdentificationSearch type. It copies the fields across one to one, so the
 * rating code can work with its own type.
 */
using galvotor.Library.Identification.CorporateRating.Objects;
using IdentificationObjects = galvotor.Library.Identification.Objects;

namespace galvotor.Library.Identification.CorporateRating.Helpers
{
    public static class Converter
    {
        public static CompanyIdentificationSearch Convert(IdentificationObjects.CompanyIdentificationSearch searchRequest)
        {
            CompanyIdentificationSearch result = null;
            // A null request yields a null result rather than an empty search, so callers must
            // check the return value before using it.
            if (searchRequest != null)
            {
                // Every property is copied straight across except Id, which gets a fresh Guid when
                // the source carries none. HasChangedData is not set here and so keeps its default
                // of false.
                result = new CompanyIdentificationSearch
                {
                    Blob = searchRequest.Blob,
                    City = searchRequest.City,
                    CompanyIdentificationSearchType = searchRequest.CompanyIdentificationSearchType,
                    CountryId = searchRequest.CountryId,
                    CountryIso = searchRequest.CountryIso,
                    HasAddress = searchRequest.HasAddress,
                    HouseNumber = searchRequest.HouseNumber,
                    Id = searchRequest.Id ?? System.Guid.NewGuid(),
                    Identifier = searchRequest.Identifier,
                    Name = searchRequest.Name,
                    PhoneNumber = searchRequest.PhoneNumber,
                    PostalCode = searchRequest.PostalCode,
                    ReferenceNumber = searchRequest.ReferenceNumber,
                    Region = searchRequest.Region,
                    RegistrationNumber = searchRequest.RegistrationNumber,
                    Street = searchRequest.Street,
                    VatNumber = searchRequest.VatNumber,
                    NumberResults = searchRequest.NumberResults
                };
            }

            return result;
        }
    }
}
