using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.Btrieve.Objects
{
    /// <summary>
    /// Binds the generic base builder to the Btrieve settings object; the keys are its DataMember
    /// names.
    /// </summary>
    public class BtrieveConnectionStringBuilder : BaseDbConnectionStringBuilder<BtrieveConnectionObject>
    {
        public BtrieveConnectionStringBuilder()
        {
        }
    }
}
