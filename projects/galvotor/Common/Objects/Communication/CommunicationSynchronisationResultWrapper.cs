using System;

namespace galvotor.Common.Objects.Communication
{
    /// <summary>
    /// The result of a synchronisation: besides the result, how many records the server holds
    /// and the highest server time stamp among them (a second one for results synchronised by two
    /// time stamps), which the caller keeps as the starting point of its next request.
    /// </summary>
    [Serializable]
    public class CommunicationSynchronisationResultWrapper<T> : CommunicationResultWrapper<T>
    {
        public long ServerSideCount { get; set; }

        public DateTimeOffset? ServerSideMaxTimeStamp { get; set; }

        public DateTimeOffset? ServerSideMaxTimeStampExtra1 { get; set; }
    }
}
