namespace galvotor.Library.ResultMessages
{
    /// <summary>
    /// Kinds of information messages in a result; Information is 0.
    /// </summary>
    public enum InformationMessageTypeEnum
    {
        Information = 0,
        Success,
        Warning
    }
}
