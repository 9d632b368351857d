namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    /// <summary>
    /// Holder of a result information.
    /// </summary>
    public interface IActionDataResultInfoHolder : IActionDataHolder<ResultInfoClass>
    {
    }
}
