/*
 * Export action split into pre-export, export and post-export steps; the interface does not
 * enforce their order.
 */
using galvotor.Library.ConfigItems.Config;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    public interface IExportAction : IBaseAction
    {
        void ExecutePreExport();

        void ExecuteExport();

        void ExecutePostExport();
    }
}
