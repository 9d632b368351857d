using galvotor.Plugins.Base;

namespace galvotor.Plugins.Example
{
    /// <summary>
    /// Stand-in of a contract product of type Plugin: the root container the plugin loader creates
    /// by class name, holding the import and the export action (created on first read); the config
    /// sync gives them their ids and parents them.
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
            get => _ImportAction ?? (_ImportAction = new ExampleImportAction());
            set => _ImportAction = value;
        }

        public ExampleExportAction ExportAction
        {
            get => _ExportAction ?? (_ExportAction = new ExampleExportAction());
            set => _ExportAction = value;
        }
    }
}
