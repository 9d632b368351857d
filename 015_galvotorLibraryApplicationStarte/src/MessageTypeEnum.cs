namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    /// <summary>
    /// Start is the first value, so it is the default for any unset MessageType.
    /// </summary>
    public enum MessageTypeEnum
    {
        Start,
        Started,
        Show,
        Hide,
        Close,
        ContractData
    }
}
