/*
 * Carries the state of one streaming connection: its types, ids, delay, source stream, channel
 * reader and writer, cancellation token and writing or delaying flags.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;

namespace galvotor.Library.Communication.Interfaces
{
    public class StreamConnectionHolder
    {
        public StreamConnectionHolder() { }

        public StreamingClientTypeEnum ClientType { get; set; }
        public StreamingTypeEnum StreamingType { get; set; }
        public string ClientId { get; set; }
        public string RequestedServerId { get; set; }
        public int Delay { get; set; }
        public IEnumerable<object> Stream { get; set; }
        /// <summary>
        /// Clients and Server point to other holders of the same type, so instances can link to
        /// each other; Clients stays null until assigned.
        /// </summary>
        public List<StreamConnectionHolder> Clients { get; set; }
        public StreamConnectionHolder Server { get; set; }
        public ChannelWriter<object> Writer { get; set; }
        public CancellationToken CancellationToken { get; set; }
        public ChannelReader<object> Reader { get; set; }
        public bool IsWriting { get; set; }
        public bool IsDelaying { get; set; }
        public Exception localException { get; set; }
    }
}
