namespace galvotor.Common.Objects.ContextInterfaces
{
    using galvotor.Library.Logging;
    using galvotor.Library.Users;
    using galvotor.Library.WCFClients;
    using galvotor.Common.WCFClients;
    /// <summary>
    /// Shared context for a service's clients, current user and logger; members may be reassigned
    /// at any time.
    /// </summary>
    public interface IContextInterface
    {
        LanguageClient LanguageClient { get; set; }

        SynchronizationClient SynchronizationClient { get; set; }

        SystemClient SystemClient { get; set; }

        IUser CurrentUser { get; set; }

        ILogger Logger { get; set; }
    }


    public class ServiceContext : IContextInterface
    {
        private LanguageClient languageClient;
        private SynchronizationClient synchronizationClient;
        private SystemClient systemClient;
        private IUser currentUser;
        private ILogger logger;

        public ServiceContext()
        {
        }

        /// <summary>
        /// Either The LanguageClient set by the setter or a new LanguageClient.
        /// </summary>
        public LanguageClient LanguageClient
        {
            get
            {
                // The check and assignment are not synchronized, so concurrent first reads can
                // each create a client and the last write wins.
                if (this.languageClient == null)
                {
                    this.languageClient = new LanguageClient();
                }
                return languageClient;
            }
            set
            {
                // Assigning null makes the next read create a new client.
                this.languageClient = value;
            }
        }

        /// <summary>
        /// Either The SynchronizationClient set by the setter or a new SynchronizationClient.
        /// </summary>
        public SynchronizationClient SynchronizationClient
        {
            get
            {
                if (this.synchronizationClient == null)
                {
                    // The constructor arguments are passed as shown and not taken from any other
                    // setting, so a client needing other options must be assigned through the
                    // setter.
                    this.synchronizationClient = new SynchronizationClient(true, null, null, null);
                }
                return synchronizationClient;
            }
            set
            {
                this.synchronizationClient = value;
            }
        }

        /// <summary>
        /// Either The SystemClient set by the setter or a new SystemClient.
        /// </summary>
        public SystemClient SystemClient
        {
            get
            {
                if (systemClient == null)
                {
                    this.systemClient = new SystemClient(true, null, null, null);
                }
                return systemClient;
            }
            set
            {
                this.systemClient = value;
            }
        }

        /// <summary>
        /// Either The current User set by the setter or a new User.
        /// </summary>
        public IUser CurrentUser
        {
            // Never returns null: a null backing field, whether unset or set to null, is replaced
            // by a new User on this read.
            get
            {
                if (this.currentUser == null)
                {
                    this.currentUser = new User();
                }
                return currentUser;
            }
            set
            {
                this.currentUser = value;
            }
        }

        /// <summary>
        /// The ILogger set by the setter.
        /// </summary>
        public ILogger Logger
        {
            // Unlike the other members, no default is created here; this returns null until a
            // logger is assigned.
            get
            {
                return logger;
            }
            set
            {
                this.logger = value;
            }
        }
    }
}
