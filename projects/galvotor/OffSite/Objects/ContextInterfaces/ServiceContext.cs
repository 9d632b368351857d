/*
 * Extends the offline-account service context with an off-site synchronization client that is
 * created lazily on first read and can be swapped through the setter.
 */
namespace galvotor.OffSite.Objects.ContextInterfaces
{
    public class ServiceContext :
                galvotor.OfflineAccount.Objects.ContextInterfaces.ServiceContext, IContextInterface
    {
        #region connections
        private galvotor.OffSite.WCFClients.SynchronizationClient offSiteSynchronizationClient;

        public galvotor.OffSite.WCFClients.SynchronizationClient OffSiteSynchronizationClient
        {
            get
            {
                // The first read builds the client and later reads reuse it; setting null makes
                // the next read build a new one.
                if (offSiteSynchronizationClient == null)
                {
                    offSiteSynchronizationClient = new WCFClients.SynchronizationClient();
                }

                return offSiteSynchronizationClient;
            }
            set
            {
                this.offSiteSynchronizationClient = value;
            }
        }
        #endregion

        #region ctor,dtor
        /// <summary>
        /// Builds no client here.
        /// </summary>
        public ServiceContext()
        {
        }
        #endregion
    }
}
