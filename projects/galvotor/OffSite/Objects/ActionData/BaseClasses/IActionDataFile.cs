/*
 * Describes an action data file by name, hash and ordinal.
 */
namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    public interface IActionDataFile
    {
        string FileName { get; set; }

        string Hash { get; set; }

        int Ordinal { get; set; }
    }
}
