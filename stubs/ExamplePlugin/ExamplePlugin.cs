using galvotor.Plugins.Base;

namespace galvotor.Plugins.Example
{
    /// <summary>
    /// Stand-in of a contract product of type Plugin: the root container the plugin loader creates
    /// by class name, holding the import and the export action. The config sync creates and
    /// parents both actions.
    /// </summary>
    public class ExamplePlugin : PluginBase
    {
        private ExampleImportAction _ImportAction;
        private ExampleExportAction _ExportAction;

        public ExamplePlugin()
        {
        }

        public ExampleImportAction ImportAction
        {
            get => _ImportAction;
            set => _ImportAction = value;
        }

        public ExampleExportAction ExportAction
        {
            get => _ExportAction;
            set => _ExportAction = value;
        }
    }
}
