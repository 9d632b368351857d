/*
 * Declares an abstract base for fixed post-import actions that derives from BaseAction, implements
 * IFixedPostImportAction, and makes every concrete subclass supply ExecuteFixedPostImport, which
 * takes no arguments and returns nothing.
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
	public abstract class BaseFixedPostImportAction : BaseAction, IFixedPostImportAction
	{
		protected BaseFixedPostImportAction()
		{

		}

		public abstract void ExecuteFixedPostImport();

	}
}
