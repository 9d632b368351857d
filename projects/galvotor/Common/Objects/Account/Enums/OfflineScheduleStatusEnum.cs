// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Status of a schedule. A new schedule is Inactive; a Complete schedule is removed when saved.
    /// </summary>
    public enum OfflineScheduleStatusEnum
    {
        Inactive = 0,
        Cancelled = 1,
        Complete = 2,
    }
}
