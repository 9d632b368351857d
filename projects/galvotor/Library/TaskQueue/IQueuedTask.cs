namespace galvotor.Library.TaskQueue
{
    /// <summary>
    /// A unit of work that can be put into a <see cref="TaskQueue"/>.
    /// </summary>
    public interface IQueuedTask
    {
    }
}
