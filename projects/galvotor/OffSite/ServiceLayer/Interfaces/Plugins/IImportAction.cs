/*
 * Import action split into pre-import, import and post-import steps, none taking arguments or
 * returning a value.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    public interface IImportAction : IBaseAction
    {
        void ExecutePreImport();

        void ExecuteImport();

        void ExecutePostImport();
    }
}
