namespace galvotor.Library.SynchronizationObjects.Enums
{
    /// <summary>
    /// Company type of a company found by the corporate-rating service; the values come from the
    /// service as numbers.
    /// </summary>
    public enum CompanyTypeEnum
    {
    }
}
