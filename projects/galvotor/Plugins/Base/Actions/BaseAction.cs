/*
 * Runs one session action as a fixed sequence of steps chosen by its classification, optionally
 * inside a contract-database transaction. Execute stores the session action, fetches the contract
 * service if none is cached, and reads the contract database from it. GetTransactionStep turns the
 * classification into a transaction flag that decides whether a transaction wraps the run. Execute
 * then casts the action to the step interface of that classification and calls the pre, main and
 * post steps in that order. It commits when all steps return, and rolls back and rethrows on any
 * exception. The helpers hand mapping and saving to DbDataImportMapper using the fields Execute
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using galvotor.Library.Generics;
using galvotor.Library.Mapping;
using galvotor.OffSite.Objects.ActionDataClasses;
using galvotor.OffSite.Objects.ActionDataClasses.Import;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.Plugins.Base.ConfigItemContainer;
using galvotor.Plugins.Base.DataProviders;
using galvotor.Plugins.Base.Enums;
using galvotor.Storage;

namespace galvotor.Plugins.Base.Actions
{
    /// <summary>
    /// Common base of the actions: Execute runs the steps of the session action's classification
    /// (pre, main, post), inside one transaction of the contract database unless
    /// DoNotEncapsulateInTransaction names that step.
    /// </summary>
    public abstract class BaseAction : BasePluginConfigItemContainer, IBaseAction
    {
        #region Fields

        /// <summary>
        /// Cached across calls: Execute fetches the service only while this is null, whereas
        /// _ContractDatabase is read again from it on every Execute.
        /// </summary>
        protected IContractService _ContractService;

        /// <summary>
        /// The session action being executed; set by Execute.
        /// </summary>
        protected ISessionAction _SessionAction;

        /// <summary>
        /// The contract database; set by Execute.
        /// </summary>
        protected IStorage _ContractDatabase;

        #endregion

        protected BaseAction()
        {
        }

        #region Properties

        public bool UseDropOutList { get; set; }

        /// <summary>
        /// The steps that run outside a transaction; None by default.
        /// </summary>
        public DoNotEncapsulateInTransaction DoNotEncapsulateInTransaction { get; set; }

        #endregion

        #region Execution

        public void Execute(ISessionAction sessionAction)
        {
            _SessionAction = sessionAction;
            if (_ContractService == null)
            {
                _ContractService = GetContractService();
            }
            _ContractDatabase = _ContractService.ContractDatabase;

            OffSiteSessionActionClassificationEnum classification = sessionAction.ActionClassification;
            // A step runs in a transaction unless its flag is set; e.g. with the Import flag set,
            // an Import action runs without one while a Validate action still gets one.
            bool inTransaction = !DoNotEncapsulateInTransaction.HasFlag(GetTransactionStep(classification));

            if (inTransaction)
            {
                // Begun before the try, so if beginning the transaction throws, the catch never
                // attempts a rollback of a transaction that was not opened.
                _ContractDatabase.Session().BeginTransaction();
            }
            try
            {
                switch (classification)
                {
                    case OffSiteSessionActionClassificationEnum.Import:
                        // The cast throws InvalidCastException when the concrete action does not
                        // implement the interface for its classification; that exception also
                        // passes through the catch and rolls back.
                        IImportAction importAction = (IImportAction)this;
                        importAction.ExecutePreImport();
                        importAction.ExecuteImport();
                        importAction.ExecutePostImport();
                        break;
                    case OffSiteSessionActionClassificationEnum.Validate:
                        IValidateAction validateAction = (IValidateAction)this;
                        validateAction.ExecutePreValidate();
                        validateAction.ExecuteValidate();
                        validateAction.ExecutePostValidate();
                        break;
                    case OffSiteSessionActionClassificationEnum.Export:
                        IExportAction exportAction = (IExportAction)this;
                        exportAction.ExecutePreExport();
                        exportAction.ExecuteExport();
                        exportAction.ExecutePostExport();
                        break;
                    case OffSiteSessionActionClassificationEnum.PostImport:
                        ((IPostImportAction)this).ExecutePostImport();
                        break;
                    case OffSiteSessionActionClassificationEnum.FixedPostImport:
                        IFixedPostImportAction fixedPostImportAction = (IFixedPostImportAction)this;
                        fixedPostImportAction.ExecutePreFixedPostImport();
                        fixedPostImportAction.ExecuteFixedPostImport();
                        fixedPostImportAction.ExecutePostFixedPostImport();
                        break;
                    default:
                        // Reached after a transaction may already have begun; the catch below
                        // rolls it back before the exception leaves.
                        throw new Exception($"Action classification {classification} cannot be executed");
                }

                // Committed only after every step of the classification has returned without
                // throwing.
                if (inTransaction)
                {
                    _ContractDatabase.Session().CommitTransaction();
                }
            }
            catch
            {
                if (inTransaction)
                {
                    _ContractDatabase.Session().RollBackTransaction();
                }
                // Rethrows with the original stack trace, so callers see the step's own exception
                // and not a wrapper.
                throw;
            }
        }

        /// <summary>
        /// Gives the flag that exempts a classification from the transaction; any classification
        /// not listed maps to None.
        /// </summary>
        private static DoNotEncapsulateInTransaction GetTransactionStep(OffSiteSessionActionClassificationEnum classification)
        {
            switch (classification)
            {
                case OffSiteSessionActionClassificationEnum.Import:
                    return DoNotEncapsulateInTransaction.Import;
                case OffSiteSessionActionClassificationEnum.Validate:
                    return DoNotEncapsulateInTransaction.Validate;
                case OffSiteSessionActionClassificationEnum.Export:
                    return DoNotEncapsulateInTransaction.Export;
                case OffSiteSessionActionClassificationEnum.PostImport:
                    return DoNotEncapsulateInTransaction.PostImport;
                case OffSiteSessionActionClassificationEnum.FixedPostImport:
                    return DoNotEncapsulateInTransaction.FixedPostImport;
                default:
                    return DoNotEncapsulateInTransaction.None;
            }
        }

        #endregion

        #region Steps (no-ops unless overridden)

        /// <summary>
        /// The step methods do nothing unless overridden, so an action overrides only the steps it
        /// needs.
        /// </summary>
        public virtual void ExecutePreImport()
        {
        }

        /// <summary>
        /// The step after the import; for a post-import action its main step.
        /// </summary>
        public virtual void ExecutePostImport()
        {
        }

        public virtual void ExecutePreValidate()
        {
        }

        public virtual void ExecutePostValidate()
        {
        }

        public virtual void ExecutePreExport()
        {
        }

        public virtual void ExecuteExport()
        {
        }

        public virtual void ExecutePostExport()
        {
        }

        public virtual void ExecutePreFixedPostImport()
        {
        }

        public virtual void ExecutePostFixedPostImport()
        {
        }

        #endregion

        #region Helpers for the steps

        /// <summary>
        /// Records that this action uses the mapping container under the property path, so the
        /// fields of that container count as used by this action.
        /// </summary>
        protected void RegisterMappingContainerForUse<T>(Expression<Func<T, object>> lambdaToContainerProperty)
        {
            // The property path taken from the lambda is the Name that identifies this usage
            // record.
            var name = ReflectionHelper.GetPropertyNameWithPathAndType(lambdaToContainerProperty);
            var mappingRegistrationService = GetContractService().MappingRegistrationService;
            // Null when no plugin is returned, in which case both product ids of the record stay
            // null.
            var contractProductId = GetPlugin()?.Id;

            // Duplicate check on Name and both container ids, so registering the same path twice
            // adds one record; the product ids are not compared.
            if (!mappingRegistrationService.MappingContainerUsages.Any(x => x.Name == name && x.ConfigItemContainerId == Id && x.LinkedConfigItemContainerId == Id))
            {
                MappingContainerUseDescriptor mappingContainerUseDescriptor = new MappingContainerUseDescriptor();
                mappingContainerUseDescriptor.ContractProductId = contractProductId;
                mappingContainerUseDescriptor.ConfigItemContainerId = Id;
                // The linked product and container are this action's own, so the usage points back
                // at the registering action.
                mappingContainerUseDescriptor.LinkedContractProductId = contractProductId;
                mappingContainerUseDescriptor.LinkedConfigItemContainerId = Id;
                mappingContainerUseDescriptor.Name = name;
                mappingRegistrationService.MappingContainerUsages.Add(mappingContainerUseDescriptor);
            }
        }

        /// <summary>
        /// Maps the items through the mapping container and stores the results in the contract
        /// database, counting them on the session action.
        /// </summary>
        protected void ApplyMappingsAndSave<T>(MappingContainer mappingContainer, Func<IEnumerable<T>> dataSource, bool isTempTable = false, InsertMethodEnum insertMethod = InsertMethodEnum.Insert)
            where T : new()
        {
            // Uses the fields set by Execute, so calls made before Execute pass null for the
            // session action. The single container goes into a one-item list, and the source is
            // passed on as a lambda, so it is not called here.
            new DbDataImportMapper<T>(this, _ContractService, _SessionAction)
                .ApplyMappingsAndSave(new List<MappingContainer>() { mappingContainer }, () => dataSource(), isTempTable, insertMethod);
        }

        /// <summary>
        /// Records T as a type this action stored, in the import counters of the session action.
        /// </summary>
        protected void AddSavedType<T>(bool isTempTable)
            where T : new()
        {
            // The import type returned through the out parameter is discarded; only the recording
            // on the session action matters here.
            new DbDataImportMapper<T>(this, _ContractService, _SessionAction).AddSavedTyped(out ImportType importType, isTempTable, typeof(T));
        }

        #endregion
    }
}
