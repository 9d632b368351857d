/*
 * Validation action split into pre-validate, validate and post-validate steps; the interface
 * leaves the calling order to its callers.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    public interface IValidateAction : IBaseAction
    {
        void ExecutePreValidate();

        void ExecuteValidate();

        void ExecutePostValidate();
    }
}
