/*
 * Declares an abstract import action base on BaseAction and IImportAction, and makes each concrete
 * subclass implement ExecuteImport, a method with no arguments and no return value.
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
    public abstract class BaseImportAction : BaseAction, IImportAction
    {
        protected BaseImportAction()
        {

        }

		public abstract void ExecuteImport(); 

    }
}
