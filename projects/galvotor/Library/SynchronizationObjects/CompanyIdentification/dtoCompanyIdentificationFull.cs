namespace galvotor.Library.SynchronizationObjects.CompanyIdentification
{
    /// <summary>
    /// The full form of a match download.
    /// </summary>
    public class dtoCompanyIdentificationFull : dtoCompanyIdentification
    {
    }
}
