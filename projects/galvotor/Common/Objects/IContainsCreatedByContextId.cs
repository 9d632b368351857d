namespace galvotor.Common.Objects
{
    /// <summary>
    /// A record that remembers the context (the action) that created it.
    /// </summary>
    public interface IContainsCreatedByContextId
    {
        string CreatedByContextId { get; set; }
    }
}
