/*
 * Declares an abstract base that derives from BaseAction and implements both IValidateAction and
 * IExportAction, and makes every concrete subclass provide ExecuteValidate, which takes no
 * arguments and returns nothing.
 */
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using galvotor.Library.Export;
using galvotor.OffSite.Objects.ActionDataClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;

namespace galvotor.Plugins.Base.Actions
{
    public abstract class BaseValidateAndExportAction : BaseAction, IValidateAction, IExportAction
    {

        protected BaseValidateAndExportAction()
        {

        }

        public abstract void ExecuteValidate();

    }
}
