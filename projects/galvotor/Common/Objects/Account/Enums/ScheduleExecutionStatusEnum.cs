// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Status of a planned schedule run. UpToBeExecutedAgain is zero, so a new execution row is
    /// waiting to run.
    /// </summary>
    public enum ScheduleExecutionStatusEnum
    {
        UpToBeExecutedAgain = 0,
        STARTED = 1,
        COMPLETED = 2,
        FAILED = 3,
        ExecutionUndone = 4,
        Success_NoTasksTriggered = 5,
    }
}
