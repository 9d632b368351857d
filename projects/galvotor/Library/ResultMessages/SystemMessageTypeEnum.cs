/*
 * Six system message kinds, from starting and stopping the server to navigation, numbered from
 * zero.
 */
namespace galvotor.Library.ResultMessages
{
    public enum SystemMessageTypeEnum
    {
        StartServerControlMessage = 0,
        StopServerControlMessage,
        ServerStatusMessage,
        ExecuteMessage,
        SetSubscribedScopeIdMessage,
        NavigateToPreviousApplication
    }
}
