namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    /// <summary>
    /// Start is the first value, so it is the default for any unset MessageType. Messages carry
    /// the value as a number, so both ends must be built from the same order.
    /// </summary>
    public enum MessageTypeEnum
    {
        Start,
        Started,
        Show,
        Hide,
        Close,
        ContractData,
        Running,
        Ready,
        ContractAccepted,
        ContractDeny,
        Debug
    }
}
