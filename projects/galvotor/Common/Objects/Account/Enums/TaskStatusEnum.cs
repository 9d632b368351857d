// ReSharper disable CheckNamespace

namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Enabled is zero, so a task whose status was never set counts as enabled.
    /// </summary>
    public enum TaskStatusEnum
    {
        Enabled = 0,
        Disabled = 1,
        /// <summary>
        /// Set on every workflow task sync, whatever state the task was in.
        /// </summary>
        Idle = 2,
    }
}
