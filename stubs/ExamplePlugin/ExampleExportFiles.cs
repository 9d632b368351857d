using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.Plugins.Example
{
    /// <summary>
    /// The file lists the export action creates in its session action.
    /// </summary>
    public class ExampleExportFiles
    {
        public ActionDataFileList<ActionDataHolder<ActionDataFileClass>> OpenItems { get; set; }
    }
}
