/*
 * Common base of the export, import, fixed post-import, post-import and validate action
 * interfaces: a drop-out-list switch plus Execute, which receives an ISessionAction.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using galvotor.OffSite.ServiceLayer.Session;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    public interface IBaseAction : IPluginConfigItemContainer
    {
        bool UseDropOutList { get; set; }

        void Execute(ISessionAction sessionAction);
    }
}
