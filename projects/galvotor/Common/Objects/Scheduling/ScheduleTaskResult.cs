using galvotor.Library.Wrappers;

namespace galvotor.Common.Objects.Scheduling
{
    /// <summary>
    /// One task of a schedule run: its name and what the product reported when it closed.
    /// </summary>
    public class ScheduleTaskResult
    {
        public string TaskName { get; set; }

        /// <summary>
        /// The result of the product's close message; null when the product sent none.
        /// </summary>
        public ResultWrapper<string> Result { get; set; }
    }
}
