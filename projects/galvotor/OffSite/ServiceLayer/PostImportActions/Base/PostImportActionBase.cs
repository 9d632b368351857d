/*
 * Provides the shared base for post-import actions: it holds the contract service, plugin context
 * and contract product configuration that the host assigns, lazily supplies a configurable Name,
 * and registers the Mapping container that each derived action defines. RegisterMappingContainers
 * builds an accessor expression for the abstract Mapping property, so the registered lambda reads
 * whichever container the concrete subclass returns. GetFiles hands document requests to
 * ContractService together with this action's Id, so ContractService must be set before it is
 * called.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Mapping;
using galvotor.Library.Orm;
using galvotor.OffSite.Objects.ActionDataClasses;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.Mapping;
using galvotor.OffSite.Objects.OffSite.Enums;
using System;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.Plugins.Base.Actions;
using System.Linq.Expressions;
using System.Linq;
using galvotor.OffSite.Objects.DataTransfer;

namespace galvotor.OffSite.ServiceLayer.PostImportActions.Base
{
    public abstract class PostImportActionBase : BaseAction, IPostImportAction, IPlugin
    {
        #region privFields

        /// <summary>
        /// Protected so that derived classes can back their override of the abstract Mapping
        /// property with this field.
        /// </summary>
        protected MappingContainer _Mapping;
        private IPluginContext _Context;
        private OffSiteContractProductConfigCollection _ContractProductConfig;
        private ConfigItemBase<string> _Name;

        #endregion privFields

        #region ctor
        protected PostImportActionBase()
        {
        }

        #endregion ctor

        #region Properties
        /// <summary>
        /// Marks every action derived from this class as a POSTIMPORTACTION config container.
        /// </summary>
        public override ConfigItemContainerTypeEnum ConfigItemType => ConfigItemContainerTypeEnum.POSTIMPORTACTION;

        public IContractService ContractService
        {
            get
            {
                return _ContractService;
            }

            set
            {
                _ContractService = value;
            }
        }

        public IPluginContext Context
        {
            get
            {
                return _Context;
            }

            set
            {
                _Context = value;
            }
        }

        public OffSiteContractProductConfigCollection ContractProductConfig
        {
            get
            {
                return _ContractProductConfig;
            }

            set
            {
                _ContractProductConfig = value;
            }
        }

        public abstract MappingContainer Mapping { get; set; }


        [LanguageDisplayName("Name")]
        public virtual ConfigItemBase<string> Name
        {
            get
            {
                // Created on first read with the STANDARD type, so the getter does not return
                // null; assigning null makes the next read create a fresh item.
                if (_Name == null)
                {
                    _Name = new ConfigItemBase<string>();
                    _Name.Type = ConfigItemTypeEnum.STANDARD;
                }
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }
        #endregion Properties

        #region Methods

        public override void RegisterMappingContainers()
        {
            // The base registration runs first, then the Mapping container is added to it.
            base.RegisterMappingContainers();
            // Builds p => p.Mapping by hand from the getter's MethodInfo on this base type;
            // because Mapping is abstract, evaluating the lambda dispatches to the subclass
            // override and yields its container.
            var parameterExpression = Expression.Parameter(typeof(PostImportActionBase));
            var body = Expression.Property(parameterExpression, typeof(PostImportActionBase).GetMethod("get_Mapping"));
            RegisterMappingContainerForUse((Expression<Func<PostImportActionBase, object>>)Expression.Lambda(typeof(Func<PostImportActionBase, object>), body, new ParameterExpression[1]
            {
                parameterExpression
            }));
        }

        public virtual void ExecutePluginDatabaseScripts()
        {
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// The documents of the item as the contract provides them for this action.
        /// </summary>
        public IQueryable<dtoOffSiteDocumentWithDataAsStream> GetFiles<T>(T item, params OffSiteDocumentTypeEnum[] documentTypes) where T : Common.Objects.IContainsCreatedByContextId
        {
            // Passes this action's Id along with the item and the document types; an empty
            // documentTypes array is forwarded unchanged.
            return ContractService.GetFiles<T>(item, Id, documentTypes);
        }
        #endregion Methods
    }
}
