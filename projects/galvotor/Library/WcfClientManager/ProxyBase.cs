using System.ServiceModel;

namespace galvotor.Library.WcfClientManager
{
    /// <summary>
    /// A WCF client of the contract T at one address, built on a channel factory that ProxyManager
    /// shares between all proxies of the contract. InnerChannel is the channel to call; after
    /// Close the next InnerChannel is a new channel.
    /// On Mono, Abort() of a channel, and Close() of one that was never opened, dispose the shared
    /// factory, so that no channel of the contract can be made any more: only opened channels are
    /// closed, and none is aborted (a faulted or unclosable one is dropped).
    /// </summary>
    public class ProxyBase<T>
    {
        private readonly object _syncRoot = new object();
        private readonly ChannelFactory<T> _channelFactory;
        private readonly EndpointAddress _remoteAddress;
        private T _innerChannel;

        public ProxyBase(ChannelFactory<T> channelFactory, EndpointAddress remoteAddress)
        {
            _channelFactory = channelFactory;
            _remoteAddress = remoteAddress;
            SetChannel();
        }

        public ChannelFactory<T> ChannelFactory
        {
            get { return _channelFactory; }
        }

        public EndpointAddress RemoteAddress
        {
            get { return _remoteAddress; }
        }

        public T InnerChannel
        {
            get
            {
                lock (_syncRoot)
                {
                    IClientChannel channel = _innerChannel as IClientChannel;
                    if (channel == null || (channel.State != CommunicationState.Created && channel.State != CommunicationState.Opened))
                    {
                        SetChannel();
                    }
                    return _innerChannel;
                }
            }
        }

        /// <summary>
        /// Replaces the channel by a new one of the factory.
        /// </summary>
        public void SetChannel()
        {
            lock (_syncRoot)
            {
                _innerChannel = _channelFactory.CreateChannel(_remoteAddress);
            }
        }

        /// <summary>
        /// Closes the channel if it was opened (drops it if it faulted); a channel that was never
        /// opened is kept for the next call.
        /// </summary>
        public void Close()
        {
            lock (_syncRoot)
            {
                IClientChannel channel = _innerChannel as IClientChannel;
                if (channel == null)
                {
                    return;
                }

                if (channel.State == CommunicationState.Opened)
                {
                    try
                    {
                        channel.Close();
                    }
                    catch (CommunicationException)
                    {
                    }
                    catch (System.TimeoutException)
                    {
                    }
                    _innerChannel = default(T);
                }
                else if (channel.State == CommunicationState.Faulted)
                {
                    _innerChannel = default(T);
                }
            }
        }
    }
}
