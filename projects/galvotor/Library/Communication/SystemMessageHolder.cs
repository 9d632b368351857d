using galvotor.Library.ResultMessages;

namespace galvotor.Library.Communication
{
    /// <summary>
    /// A control message from the communication server, as received in JSON.
    /// </summary>
    public class SystemMessageHolder
    {
        public SystemMessageHolder() { }

        public SystemMessageTypeEnum SystemMessageType { get; set; }

        public string Message { get; set; }
    }
}
