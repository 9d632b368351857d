namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    /// <summary>
    /// Summary with typed summary data.
    /// </summary>
    public interface IActionDataSummary<T> : IActionDataSummary
    {
        T SummaryData { get; set; }
    }
}

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    /// <summary>
    /// Summary of an action (counts, sums).
    /// </summary>
    public interface IActionDataSummary
    {
    }
}
