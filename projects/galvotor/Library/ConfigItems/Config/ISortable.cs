/*
 * Gives config elements a settable integer sort position.
 */
namespace galvotor.Library.ConfigItems.Config
{
    public interface ISortable
    {
        int SortOrder { get; set; }
    }
}
