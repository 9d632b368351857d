namespace galvotor.Library.Mapping
{
    /// <summary>
    /// An ordering asked for the source rows of a mapping.
    /// </summary>
    public class OrderByConfiguration
    {
    }
}
