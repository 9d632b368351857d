// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// State of a session action. Created is zero, so a new action starts as Created.
    /// </summary>
    public enum SessionActionStateEnum
    {
        Created = 0,
        Waiting = 1,
        Synching = 2,
        Running = 3,
        Started = 4,
        Succeeded = 5,
        Failed = 6,
        Error = 7,
        Cancelled = 8,
        ActionCompleted = 9,
        ActionCompletedWithError = 10,
        End = 11,
    }
}
