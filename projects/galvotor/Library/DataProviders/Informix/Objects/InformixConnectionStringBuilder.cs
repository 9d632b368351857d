using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.Informix.Objects
{
    /// <summary>
    /// Binds the generic base builder to the Informix settings object; the keys are its DataMember
    /// names.
    /// </summary>
    public class InformixConnectionStringBuilder : BaseDbConnectionStringBuilder<InformixConnectionObject>
    {
        public InformixConnectionStringBuilder()
        {
        }

        public InformixConnectionObject GetInformixConnectionObject()
        {
            return GetConnectionObject();
        }

        public void SetInformixConnectionObject(InformixConnectionObject connectionObject)
        {
            SetConnectionObject(connectionObject);
        }
    }
}
