/*
 * Fixed post-import action with separate pre, main and post steps, unlike IPostImportAction, which
 * offers a single ExecutePostImport call.
 */
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    public interface IFixedPostImportAction : IBaseAction
    {
        void ExecutePreFixedPostImport();

        void ExecuteFixedPostImport();

        void ExecutePostFixedPostImport();
    }
}
