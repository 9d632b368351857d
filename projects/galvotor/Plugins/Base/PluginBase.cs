/*
 * Default worker-service plugin: it reports its container type, holds a plugin context and
 * contract product configuration assigned from outside, returns no documents and runs no database
 * scripts. Derived plugins override the virtual members to supply real behaviour, and disposal
 * follows the standard pattern with an empty hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects.DataTransfer;
using galvotor.Common.Objects;
using galvotor.OffSite.Objects.Collections;
using galvotor.Plugins.Base.ConfigItemContainer;

namespace galvotor.Plugins.Base
{
    public class PluginBase : BasePluginConfigItemContainerWithName, IPlugin
    {
        public PluginBase() : base()
        {
                
        }

        public override ConfigItemContainerTypeEnum ConfigItemType => ConfigItemContainerTypeEnum.WorkerServicePlugin;

        #region IPlugin

        private IPluginContext context;

        /// <summary>
        /// Kept out of config serialization, unlike ContractProductConfig.
        /// </summary>
        [SkipConfigSerialization]
        public virtual IPluginContext Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }

        private OffSiteContractProductConfigCollection contractProductConfig;

        public OffSiteContractProductConfigCollection ContractProductConfig
        {
            get
            {
                return contractProductConfig;
            }
            set
            {
                contractProductConfig = value;
            }
        }
        #endregion


        public virtual IQueryable<dtoOffSiteDocumentWithDataAsStream> GetFiles<T>(T item, params OffSiteDocumentTypeEnum[] documentTypes) where T : IContainsCreatedByContextId
        {

            // Ignores the item and document types and returns an empty sequence, so callers get no
            // files rather than null.
            return new List<dtoOffSiteDocumentWithDataAsStream>().AsQueryable();

        }


        public void Dispose()
        {
            // Routes to the overridable hook so derived plugins can release what they hold.
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    

        protected virtual void Dispose(bool disposing)
        {
           
        }


        /// <summary>
        /// Does nothing unless a derived plugin overrides it.
        /// </summary>
        public virtual void ExecutePluginDatabaseScripts()
        {


        }

    }
}
