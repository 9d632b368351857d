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
