/*
 * Typed variant of IActionDataHolder whose Data property holds a T.
 */
namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    public interface IActionDataHolder<T> : IActionDataHolder
    {
        T Data { get; set; }
    }
}
