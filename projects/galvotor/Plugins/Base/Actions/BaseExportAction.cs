/*
 * Declares an abstract export action base that derives from BaseAction and implements
 * IExportAction, and adds nothing of its own beyond a protected parameterless constructor.
 */
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.Objects.ActionDataClasses;
using galvotor.Library.Export;
using galvotor.Library.Mapping;
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.Compilation;
using galvotor.Plugins.Base.Mappers;

namespace galvotor.Plugins.Base.Actions
{
    public abstract class BaseExportAction : BaseAction, IExportAction
    {

        protected BaseExportAction()
        {

        }

    }
}
