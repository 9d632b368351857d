/*
 * Single-step post-import action with a configurable Name; its ExecutePostImport shares its
 * signature with IImportAction's, so a class implementing both gets one method for both unless one
 * is implemented explicitly.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    public interface IPostImportAction : IBaseAction
    {
        ConfigItemBase<string> Name { get; set; }

        void ExecutePostImport();
    }
}
