/*
 * Groups the clients that share one scope id under a single SignalRClient provider; Clients starts
 * as an empty list, not null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Channels;

namespace galvotor.Library.Communication.Interfaces
{
    public class ScopedMetaData
    {
        public ScopedMetaData() { }

        public Guid ScopeId { get; set; }

        public SignalRClient Provider { get; set; }

        public List<ClientMetaData> Clients { get; set; } = new List<ClientMetaData>();
    }
}
