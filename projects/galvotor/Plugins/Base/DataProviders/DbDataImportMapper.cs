/*
 * Turns source rows of T, read from a data reader or given as objects, into ORM destination
 * entities and inserts them into the contract database session inside one transaction, adding
 * per-type row counts and amount totals to import action data. For reader input it first finds the
 * mapped source properties and builds column-read assignments by ordinal. Compile then builds one
 * instantiation delegate per destination type and a per-container cache of column definitions.
 * Each row passes through post-load processors, mapping, post-mapping processors, two overridable
 * hooks and Insert, which stamps the creating context id and recurses into single foreign-key
 * instances. Those caches stay on the instance between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Data;
using System.Linq.Expressions;
using galvotor.Plugins.Base.Enums;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Helpers;
using galvotor.Library.Mapping.Processors.CodeMappingProcessors;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.Import;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.CompanyData.Model;
using galvotor.Common.Objects;
using galvotor.Library.Compilation.Helpers;

namespace galvotor.Plugins.Base.DataProviders
{
	public partial class DbDataImportMapper<T> : IDbDataImportMapper<T>, IDbDataImportMapper
		where T : new()
	{
		#region private fields

		private   string                                                     _CreatedByContextId;

		private   Dictionary<Type, ImportType>                               _SavedTypes = new Dictionary<Type, ImportType>();

		protected IPluginConfigItemContainer                                 _CurrentConfig;

		protected IContractService                                           _ContractService;

		protected ISessionAction                                             _SessionAction;

		protected Func<object, object, bool>                                 _CustomPreSave;

		protected Dictionary<Type, Func<bool, object>>                       _InstantiationExpressions = new Dictionary<Type, Func<bool, object>>();

		protected List<object>                                               _AssignmentExpressions = new List<object>();

		private   List<ColumnDefinitionPerTypeAndContainer>                  _SourceFieldsCache = new List<ColumnDefinitionPerTypeAndContainer>();

		private   Type                                                       _ExtendedType;

		private   List<PropertyInfo>                                         _FieldsToHandle;

		private   static MethodInfo                                          _GetDataFromDataReader;

		private   static MethodInfo                                          _CreateAssignmentsMethod;

		#endregion

		#region constructors

		public DbDataImportMapper(IPluginConfigItemContainer currentConfig, IContractService contractService, ISessionAction sessionAction, Func<object, object, bool> customPreSave = null)
		{
			_CurrentConfig = currentConfig;
			
			_ContractService = contractService;
			
			_SessionAction = sessionAction;
			
			// The ORM container may report a type derived from T; reader assignments and the
			// generic reflection calls use that type. Example: when the container reports no
			// actual type, the null result makes T itself the extended type below.
			_ExtendedType = contractService.OrmTypeInfoContainer.GetActualType(typeof(T));

			_CustomPreSave = customPreSave;

			if (_ExtendedType == null)
			{
				_ExtendedType = typeof(T);
			}
		}

		#endregion

		#region IDbDataImportMapper<T> Members

		#region public methodss

		public void Insert(object toSave, bool isTempTable, InsertMethodEnum insertMethod)
		{
			// With no pre-save callback every object is saved; otherwise a false result skips it
			// entirely. Here the object is passed as both source and destination because there is
			// no separate source row.
			if (_CustomPreSave == null || _CustomPreSave(toSave, toSave))
			{
				// Stamps the created-by context id and updates the import summaries before the row
				// is written.
				HandleFkkAndActionData(ref toSave, isTempTable);

				if (toSave != null)
				{
					switch (insertMethod)
					{
						case InsertMethodEnum.Insert:
							_ContractService.ContractDatabase.Session().InsertEntity(toSave);
							break;

						// Overwrite issues a delete of the entity before inserting it, and both
						// calls go through the same session; other enum values write nothing.
						case InsertMethodEnum.InsertOverwrite:
							_ContractService.ContractDatabase.Session().DeleteEntity(toSave);
							_ContractService.ContractDatabase.Session().InsertEntity(toSave);
							break;
					}
				}
			}
		}

		public void Insert(object toSave, IEnumerable<ColumnDefinitionPerTypeAndContainer> columnDefinitionContainer, bool isTempTable, InsertMethodEnum insertMethod, T source)
		{
			// The callback here sees the original source row and the mapped destination; during
			// the foreign-key recursion below, the same source row is paired with each child.
			if (_CustomPreSave == null || _CustomPreSave(source, toSave))
			{
				// Returns the runtime type of the object, or null when the object is null; that
				// type then selects its column definition.
				Type savedType = HandleFkkAndActionData(ref toSave, columnDefinitionContainer, isTempTable);

				if (toSave != null)
				{
					// Matching is by exact runtime type against the cached ORM type for this
					// container; an object whose type has no entry is neither inserted nor
					// recursed into.
					ColumnDefinitionPerTypeAndContainer parentClass = columnDefinitionContainer.Where(z => z.OrmType == savedType).FirstOrDefault();

					// Entries flagged DoNotUse are those Compile adds for destination types that
					// got no entry from a rooted field: they are not inserted themselves, yet
					// their foreign-key children still are.
					if (parentClass != null && !parentClass.DoNotUse)
					{
						switch (insertMethod)
						{
							case InsertMethodEnum.Insert:
								// The column definition collected by Compile for this type and
								// container is passed along with the entity.
								_ContractService.ContractDatabase.Session().InsertEntity(toSave, parentClass);
								break;

							case InsertMethodEnum.InsertOverwrite:
								_ContractService.ContractDatabase.Session().DeleteEntity(toSave);
								_ContractService.ContractDatabase.Session().InsertEntity(toSave, parentClass);
								break;
						}
					}

					if (parentClass != null)
					{
						// The recursion goes into each single foreign key instance with the same
						// source row. Null children stop in HandleFkkAndActionData, and the pre-save callback
						// is asked again for each child.
						foreach (Func<object, object> singularForeignKey in parentClass.OrmTypeInfo.GetForeignKeySingleInstances())
						{
							Insert(singularForeignKey(toSave), columnDefinitionContainer, isTempTable, insertMethod, source);
						}
					}
				}
			}
		}

		#endregion

		#region private methods

		private string GetCreatedByContextId()
		{
			// The id is read from the config root on first use and then kept for the lifetime of
			// the mapper, so later config changes are not seen unless SetCreatedByContextId
			// replaces it.
			if (_CreatedByContextId == null)
			{
				_CreatedByContextId = _CurrentConfig.GetRoot().Id;
			}

			return _CreatedByContextId;
		}

		private void SetCreatedByContextId(string value)
		{
			_CreatedByContextId = value;
		}

		private Type HandleFkkAndActionData(ref object toSave, bool isTempTable)
		{
			// Null input returns null with no side effects; otherwise the context id is stamped
			// and the summaries updated with no column-definition check.
			Type savedType = null;

			if (toSave != null)
			{
				savedType = toSave.GetType();

				HandleFkk(toSave, savedType);

				HandleActionData(toSave, isTempTable, savedType);
			}

			return savedType;
		}

		private Type HandleFkkAndActionData(ref object toSave, IEnumerable<ColumnDefinitionPerTypeAndContainer> columnDefinitionContainer, bool isTempTable)
		{
			Type savedType = null;

			if (toSave != null)
			{
				savedType = toSave.GetType();

				// The context id is stamped for any type, but summaries and the record count
				// change only when this container has a usable column definition for the type.
				ColumnDefinitionPerTypeAndContainer parentClass = columnDefinitionContainer.Where(z => z.OrmType == savedType).FirstOrDefault();

				HandleFkk(toSave, savedType);

				if (parentClass != null && !parentClass.DoNotUse)
				{
					HandleActionData(toSave, isTempTable, savedType);
				}
			}

			return savedType;
		}

		public void AddSavedTyped(out ImportType _importType, bool isTempTable, Type _type)
		{
			// TryGetValue sets the out value to null on a miss; for temp tables a miss leaves it
			// null and caches nothing, while a hit returns the cached import type even for temp
			// tables.
			if (!_SavedTypes.TryGetValue(_type, out _importType) && !isTempTable)
			{
				// An import type the session already holds for this content type is reused, so its
				// summaries keep accumulating instead of starting a second set.
				_importType = (from iimport in _SessionAction.ActionDataHolders.OfType<ImportType>()
				               where iimport.GetContentType() == _type
				               select iimport).FirstOrDefault();

				if (_importType == null)
				{
					// A new import type records the registered ORM type's original type when one
					// exists, else the runtime type itself.
					_importType = _SessionAction.CreateActionData<ImportType>(false);

					OrmTypeInfo ormTypeInfo = _ContractService.OrmTypeInfoContainer.TryGetAndRegisterOrmType(_type);

					if (ormTypeInfo != null)
					{
						_importType.SetContentType(ormTypeInfo.OriginalType);
					}
					else
					{
						_importType.SetContentType(_type);
					}
				}

				// Caching by runtime type means each type is looked up in the session once per
				// mapper instance.
				_SavedTypes.Add(_type, _importType);
			}
		}

		private ImportType HandleActionData(object toSave, bool isTempTable, Type savedType)
		{
			ImportType importType;

			AddSavedTyped(out importType, isTempTable, savedType);

			// A temp-table import of a type not seen before has no import type, so nothing is
			// summed or counted for it.
			if (importType == null)
			{
				return importType;
			}

			// Only the first matching branch runs, so a type assignable to two of these bases is
			// summed by the earlier one only; keep this order in mind when adding types.
			if (typeof(AccountItemBase).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (AccountItemBase)toSave);
			}
			else if (typeof(GLAccountBalance).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (GLAccountBalance)toSave);
			}
			else if (typeof(GLTransactionLine).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (GLTransactionLine)toSave);
			}
			else if (typeof(DebtorInvoiceLine).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (DebtorInvoiceLine)toSave);
			}
			else if (typeof(DebtorTransaction).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (DebtorTransaction)toSave);
			}
			else if (typeof(InvoiceTaxLineBase).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (InvoiceTaxLineBase)toSave);
			}
			else if (typeof(DebtorInvoiceAllowanceCharge).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (DebtorInvoiceAllowanceCharge)toSave);
			}
			else if (typeof(DebtorInvoiceLineAllowanceCharge).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (DebtorInvoiceLineAllowanceCharge)toSave);
			}
			else if (typeof(Stock).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (Stock)toSave);
			}
			else if (typeof(StockTransaction).IsAssignableFrom(savedType))
			{
				HandleActionData(importType, (StockTransaction)toSave);
			}

			// Every saved non-temp object adds one to the record count, including objects whose
			// amounts were all null or zero.
			if (toSave != null && !isTempTable)
			{
				GetActionData<ImportInsertRecordCount>(importType).Data.SummaryData++;
			}

			return importType;
		}

		private void HandleFkk(object toSave, Type savedType)
		{
			// An existing non-blank context id is kept; only null, empty or whitespace values are
			// replaced by the mapper's id.
			if (typeof(IContainsCreatedByContextId).IsAssignableFrom(savedType))
			{
				IContainsCreatedByContextId createdByContextIdObject = (IContainsCreatedByContextId)toSave;

				if (String.IsNullOrWhiteSpace(createdByContextIdObject.CreatedByContextId))
				{
					createdByContextIdObject.CreatedByContextId = GetCreatedByContextId();
				}
			}
		}

		private X GetActionData<X>(ImportType _importType)
			where X : ActionDataHolderBase
		{
			// Summary holders hang under the import type and are created on first use, so a
			// summary appears only once a value has been added to it.
			var actionData = _importType.ActionDataHolders.OfType<X>().FirstOrDefault();

			if (actionData == null)
			{
				actionData = _SessionAction.CreateActionData<X>(_importType, false);
			}

			return actionData;
		}

		private void HandleActionData(ImportType _importType, GLAccountBalance obj)
		{
			// Null and zero amounts are skipped and never create a summary holder. Example: credit
			// 100, debit null and total 0 create only the credit summary and add 100 to it.
			if (obj.TotalAmountCreditBC.HasValue && obj.TotalAmountCreditBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordCreditAmountBC>(_importType).Data;

				actionData.SummaryData += obj.TotalAmountCreditBC.Value;
			}

			if (obj.TotalAmountDebitBC.HasValue && obj.TotalAmountDebitBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordDebitAmountBC>(_importType).Data;

				actionData.SummaryData += obj.TotalAmountDebitBC.Value;
			}

			if (obj.TotalAmountBC.HasValue && obj.TotalAmountBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmountBC>(_importType).Data;

				actionData.SummaryData += obj.TotalAmountBC.Value;
			}
		}

		private void HandleActionData(ImportType _importType, GLTransactionLine obj)
		{
			// Same rule as for balances: only nonzero credit and debit amounts are added, each to
			// its own base-currency summary.
			if (obj.CreditAmountBC.HasValue && obj.CreditAmountBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordCreditAmountBC>(_importType).Data;

				actionData.SummaryData += obj.CreditAmountBC.Value;
			}

			if (obj.DebitAmountBC.HasValue && obj.DebitAmountBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordDebitAmountBC>(_importType).Data;

				actionData.SummaryData += obj.DebitAmountBC.Value;
			}
		}

		private void HandleActionData(ImportType _importType, AccountItemBase obj)
		{
			// Foreign-currency original and VAT amounts go to the summaries without a BC suffix,
			// base-currency ones to the BC summaries. Example: OriginalAmountFC 120 and
			// OriginalAmountBC 100 add 120 to the total and 100 to the original BC summary.
			if (obj.OpenAmountFC.HasValue && obj.OpenAmountFC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordOpenAmountFC>(_importType).Data;

				actionData.SummaryData += obj.OpenAmountFC.Value;
			}

			if (obj.OpenAmountBC.HasValue && obj.OpenAmountBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordOpenAmountBC>(_importType).Data;

				actionData.SummaryData += obj.OpenAmountBC.Value;
			}

			if (obj.OriginalAmountFC.HasValue && obj.OriginalAmountFC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

				actionData.SummaryData += obj.OriginalAmountFC.Value;
			}

			if (obj.OriginalAmountBC.HasValue && obj.OriginalAmountBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordOriginalAmountBC>(_importType).Data;

				actionData.SummaryData += obj.OriginalAmountBC.Value;
			}

			if (obj.VATAmountFC.HasValue && obj.VATAmountFC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordVATAmount>(_importType).Data;

				actionData.SummaryData += obj.VATAmountFC.Value;
			}

			if (obj.VATAmountBC.HasValue && obj.VATAmountBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordVATAmountBC>(_importType).Data;

				actionData.SummaryData += obj.VATAmountBC.Value;
			}
		}

		private void HandleActionData(ImportType _importType, DebtorTransaction obj)
		{
			// The base-currency amount goes to the original BC summary and the foreign-currency
			// amount to the total summary. Example: AmountBC 50 and AmountFC 55 add 50 and 55
			// respectively.
			if (obj.AmountBC.HasValue && obj.AmountBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordOriginalAmountBC>(_importType).Data;

				actionData.SummaryData += obj.AmountBC.Value;
			}

			if (obj.AmountFC.HasValue && obj.AmountFC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

				actionData.SummaryData += obj.AmountFC.Value;
			}
		}

		private void HandleActionData(ImportType _importType, DebtorInvoiceLine obj)
		{
			// Line total and line VAT in foreign currency feed the total and VAT summaries.
			if (obj.LineTotalAmountFC.HasValue && obj.LineTotalAmountFC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

				actionData.SummaryData += obj.LineTotalAmountFC.Value;
			}

			if (obj.LineVATAmountFC.HasValue && obj.LineVATAmountFC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordVATAmount>(_importType).Data;

				actionData.SummaryData += obj.LineVATAmountFC.Value;
			}
		}

		private void HandleActionData(ImportType _importType, InvoiceTaxLineBase obj)
		{
			// The amount including tax feeds the total summary and the tax amount the VAT summary.
			if (obj.AmountIncludingTax.HasValue && obj.AmountIncludingTax != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

				actionData.SummaryData += obj.AmountIncludingTax.Value;
			}

			if (obj.TaxAmount.HasValue && obj.TaxAmount != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordVATAmount>(_importType).Data;

				actionData.SummaryData += obj.TaxAmount.Value;
			}
		}

		private void HandleActionData(ImportType _importType, DebtorInvoiceAllowanceCharge obj)
		{
			// A charge raises the total and the charge summary; an allowance lowers the total and
			// raises the allowance summary, which therefore holds a positive sum. Example: charge
			// 10 and allowance 4 give total +6, charges 10, allowances 4.
			if (obj.Amount.HasValue && obj.Amount != default(Decimal))
			{
				if (obj.IsCharge)
				{
					ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

					actionData.SummaryData += obj.Amount.Value;

					ActionDataSummary<Decimal> actionDataC = GetActionData<ImportInsertRecordTotalChargeAmount>(_importType).Data;

					actionDataC.SummaryData += obj.Amount.Value;
				}
				else
				{
					ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

					actionData.SummaryData -= obj.Amount.Value;

					ActionDataSummary<Decimal> actionDataC = GetActionData<ImportInsertRecordTotalAllowanceAmount>(_importType).Data;

					actionDataC.SummaryData += obj.Amount.Value;
				}
			}

			// Tax follows the same sign rule: charge tax adds to VAT and allowance tax subtracts.
			// Example: charge tax 2 and allowance tax 1 leave VAT at +1.
			if (obj.TaxAmount.HasValue && obj.TaxAmount != default(Decimal))
			{
				if (obj.IsCharge)
				{
					ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordVATAmount>(_importType).Data;

					actionData.SummaryData += obj.TaxAmount.Value;
				}
				else
				{
					ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordVATAmount>(_importType).Data;

					actionData.SummaryData -= obj.TaxAmount.Value;
				}
			}
		}

		private void HandleActionData(ImportType _importType, DebtorInvoiceLineAllowanceCharge obj)
		{
			// Same sign rules as for invoice-level allowances and charges; only the order of the
			// two summary updates differs.
			if (obj.Amount.HasValue && obj.Amount != default(Decimal))
			{
				if (obj.IsCharge)
				{
					ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalChargeAmount>(_importType).Data;

					actionData.SummaryData += obj.Amount.Value;

					ActionDataSummary<Decimal> actionDataC = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

					actionDataC.SummaryData += obj.Amount.Value;
				}
				else
				{
					ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAllowanceAmount>(_importType).Data;

					actionData.SummaryData += obj.Amount.Value;

					ActionDataSummary<Decimal> actionDataC = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

					actionDataC.SummaryData -= obj.Amount.Value;
				}
			}

			if (obj.TaxAmount.HasValue && obj.TaxAmount != default(Decimal))
			{
				if (obj.IsCharge)
				{
					ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordVATAmount>(_importType).Data;

					actionData.SummaryData += obj.TaxAmount.Value;
				}
				else
				{
					ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordVATAmount>(_importType).Data;

					actionData.SummaryData -= obj.TaxAmount.Value;
				}
			}
		}

		private void HandleActionData(ImportType _importType, Stock obj)
		{
			// Stock value in base currency goes to the total BC summary, in foreign currency to
			// the total summary; stock transactions below use the same rule.
			if (obj.LCMTotalValueBC.HasValue && obj.LCMTotalValueBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmountBC>(_importType).Data;

				actionData.SummaryData += obj.LCMTotalValueBC.Value;
			}

			if (obj.LCMTotalValueFC.HasValue && obj.LCMTotalValueFC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

				actionData.SummaryData += obj.LCMTotalValueFC.Value;
			}
		}

		private void HandleActionData(ImportType _importType, StockTransaction obj)
		{
			if (obj.LCMTotalValueBC.HasValue && obj.LCMTotalValueBC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmountBC>(_importType).Data;

				actionData.SummaryData += obj.LCMTotalValueBC.Value;
			}

			if (obj.LCMTotalValueFC.HasValue && obj.LCMTotalValueFC != default(Decimal))
			{
				ActionDataSummary<Decimal> actionData = GetActionData<ImportInsertRecordTotalAmount>(_importType).Data;

				actionData.SummaryData += obj.LCMTotalValueFC.Value;
			}
		}

		#endregion

		#endregion

		#region IPlugin

		#region IMapper

		#region public properties

		public MappingContainerContext MappingContainerContext
		{
			get
			{
				// Null when the contract service or its registration service is null;
				// GetFieldsToHandle and Compile dereference it without a check.
				return _ContractService?.MappingRegistrationService?.MappingContainerContext;
			}
		}

		#endregion

		#region public methods

		public virtual void ApplyMappingsAndSave(List<MappingContainer> mappingContainers, Func<IDataReader> dataReader, bool isTempTable, InsertMethodEnum insertMethod)
		{
			// Fields are stored on the instance because CreateAssignments reads them; when no
			// mapped source property exists, the reader factory is never invoked, no transaction
			// is begun and nothing is saved.
			_FieldsToHandle = GetFieldsToHandle(mappingContainers);

			if (_FieldsToHandle.Any())
			{
				// The same reader instance serves both the column-ordinal lookup and the row
				// enumeration below.
				IDataReader reader = dataReader();

				CreateAssignments(mappingContainers, reader);
			
				// Rows are not read yet: GetDataFromDataReader returns a delegate that enumerates
				// only when invoked inside the transaction.
				ApplyMappingsAndSave(mappingContainers, GetDataFromDataReader(reader), isTempTable, insertMethod, _FieldsToHandle);
			}
		}

		private MethodInfo GetMethodInfoGetDataFromDataReader()
		{
			// The method info is cached in a static field, which C# keeps once per closed generic
			// type, so every mapper for the same T shares the first lookup.
			if (DbDataImportMapper<T>._GetDataFromDataReader == null)
			{
				DbDataImportMapper<T>._GetDataFromDataReader =
				GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
				         .Where(p => p.Name == "GetDataFromDataReaderGeneric").FirstOrDefault();
			}

			return DbDataImportMapper<T>._GetDataFromDataReader;
		}

		private Func<IEnumerable> GetDataFromDataReader(IDataReader reader)
		{
			// The generic method is closed over the extended type; its result is enumerated as
			// objects and each one is cast to T per row.
			MethodInfo getDataMethod = GetMethodInfoGetDataFromDataReader().MakeGenericMethod(_ExtendedType);

			return () => (IEnumerable)getDataMethod.Invoke(this, new object[] { reader });
		}

		public virtual void ApplyMappingsAndSave(List<MappingContainer> mappingContainers, Func<IEnumerable> dataSource, bool isTempTable, InsertMethodEnum insertMethod)
		{
			// Field discovery runs on every call here, and no column assignments are built for
			// this overload.
			ApplyMappingsAndSave(mappingContainers, dataSource, isTempTable, insertMethod, GetFieldsToHandle(mappingContainers));
		}

		public virtual void Save(Func<IEnumerable<T>> items, bool isTempTable, InsertMethodEnum insertMethod)
		{
			// Objects are inserted as they are, without mapping, compilation or column
			// definitions; all inserts share one transaction.
			try
			{
				_ContractService.ContractDatabase.Session().BeginTransaction();
				
				int rowAllocator = 0;

				foreach (var processedItem in items())
				{
					Insert(processedItem, isTempTable, insertMethod);
					rowAllocator++;
				}
			}
			catch
			{
				// On any exception the transaction is rolled back and the exception is rethrown
				// unchanged.
				_ContractService.ContractDatabase.Session().RollBackTransaction();
				throw;
			}
			finally
			{
				_ContractService.ContractDatabase.Session().CommitTransaction();
			}
		}

		private void ApplyMappingsAndSave(List<MappingContainer> mappingContainers, Func<IEnumerable> dataSource, bool isTempTable, InsertMethodEnum insertMethod, List<PropertyInfo> fieldsToHandle)
		{
			try
			{
				// A null list keeps the fields from an earlier call; the reader overload passes
				// the same list it has already stored.
				if (fieldsToHandle != null)
				{
					_FieldsToHandle = fieldsToHandle;
				}
				
				_ContractService.ContractDatabase.Session().BeginTransaction();

				// Compile adds to the instance caches, so a type compiled once keeps its first
				// instantiation delegate across later calls.
				Compile(mappingContainers);

				// Without any instantiation delegate, or with neither assignments nor fields, the
				// data source is never enumerated and the empty transaction is committed.
				if (_InstantiationExpressions.Any())
				{
					if (_AssignmentExpressions.Any() || _FieldsToHandle.Any())
					{
						int rowAllocator = 0;

						foreach (var dataItemObject in dataSource())
						{
							T dataItem = (T)dataItemObject;

							// All containers' post-load processors run before any hook, and all
							// hooks before any mapping, each in container order, over the same row
							// passed by ref, so a processor can replace the row.
							foreach (MappingContainer mappingContainer in mappingContainers)
							{
								galvotor.Library.Mapping.Helpers.MapperHelper.ApplyPostLoadedProcessors(ref dataItem, mappingContainer, _CurrentConfig, _ContractService.OrmTypeInfoContainer, _ContractService.CodeMappingService);
							}

							foreach (MappingContainer mappingContainer in mappingContainers)
							{
								OnPostLoadProcessorsApplied(ref dataItem, mappingContainer);
							}

							foreach (MappingContainer mappingContainer in mappingContainers)
							{
								var containerName = mappingContainer.Name;

								// This filter is lazy, so it reads the cache at each use; it keeps
								// only the column definitions of the current container.
								IEnumerable<ColumnDefinitionPerTypeAndContainer> columnDefinitionPerTypeAndContainer = _SourceFieldsCache.Where(z => z.Id == containerName);

								// Each distinct destination type of the container's relationships
								// gets one fresh object per row, and types without a compiled
								// delegate are skipped. Example: 10 rows and two containers with
								// one destination type each give 20 top-level inserts, plus any
								// foreign-key children.
								foreach (Type type in mappingContainer.RelationShipsTypes.Select(z => z.Destination.TypeHolder).Distinct())
								{
									if (_InstantiationExpressions.ContainsKey(type))
									{
										// The delegate returns a new destination whose
										// intermediate property objects are already created, so
										// mappings can assign nested values.
										object destination = _InstantiationExpressions[type](true);

										galvotor.Library.Mapping.Helpers.MapperHelper.ApplyMappings(ref dataItem, ref destination, mappingContainer, _CurrentConfig, _ContractService.OrmTypeInfoContainer, _ContractService.CodeMappingService);

										galvotor.Library.Mapping.Helpers.MapperHelper.ApplyPostMappingsProcessors(dataItem, ref destination, mappingContainer, _CurrentConfig, _ContractService.OrmTypeInfoContainer, _ContractService.CodeMappingService);

										OnMappingsApplied(dataItem, ref destination, mappingContainer);

										// The mapped row itself is passed as the source for the
										// pre-save callback.
										Insert(destination, columnDefinitionPerTypeAndContainer, isTempTable, insertMethod, dataItem);

										rowAllocator++;
									}
								}
							}
						}
					}
				}
			}
			catch
			{
				_ContractService.ContractDatabase.Session().RollBackTransaction();
				throw;
			}
			finally
			{
				_ContractService.ContractDatabase.Session().CommitTransaction();
			}
		}

		protected virtual void OnPostLoadProcessorsApplied(ref T source, MappingContainer currentMappingContainer)
		{
		}

		protected virtual void OnMappingsApplied(T source, ref object destination, MappingContainer currentMappingContainer)
		{
		}

		protected List<PropertyInfo> GetFieldsToHandle(List<MappingContainer> mappingContainers)
		{
			// Collects the properties of T that any counted mapping reads; ApplyMappingsAndSave
			// uses them to decide whether there is work and which reader columns to assign.
			TypeDescriptor rootTypeDescriptor = MappingContainerContext.GetTypeDescriptor(typeof(T));

			List<PropertyInfo> propertiesToHandle = new List<PropertyInfo>();

			List<IField> rootedFieldOrmTypeInfos = new List<IField>();

			// Source fields of every action in the current session, limited to system fields,
			// decide which mappings count when not all fields are imported.
			rootedFieldOrmTypeInfos = _ContractService.GetSourceFields(_ContractService.CurrentDatabaseSession.SessionActions.Select(p => p.ActionId).ToList()).OfType<SystemField>().ToList<IField>();

			IEnumerable<Mappings> mappingsPerContainer = null;

			// With ImportAllFields off, a mapping counts when a destination ORM object's rooted
			// field matches a session source field by ORM type name and field name; with it on,
			// any mapping with an ORM destination counts.
			if (!_ContractService.GetOffSiteSettings().ImportAllFields.Value)
			{
				mappingsPerContainer = mappingContainers.SelectMany(p => p.Mappings).Where(p => p.Destination.MappingObject.GetAllMappingObjects().OfType<OrmTypeInfoMappingObject>().Any(z => rootedFieldOrmTypeInfos.Any(k => k.OrmTypeName == z.RootedField?.OrmTypeName && k.FieldName == z.RootedField?.FieldName)));
			}
			else
			{
				mappingsPerContainer = mappingContainers.SelectMany(p => p.Mappings).Where(p => p.Destination.MappingObject.GetAllMappingObjects().OfType<OrmTypeInfoMappingObject>().Any());
			}

			foreach (Mappings containerMapping in mappingsPerContainer)
			{
				// Source objects match when their type is assignable to T's type, so objects of
				// derived types also add their properties.
				foreach (
					ObjectMappingObject matchedOrmTypes in
					containerMapping.Source.MappingObject.GetAllMappingObjects().OfType<ObjectMappingObject>()
					                .Where(
					                       z => rootTypeDescriptor.TypeHolder.IsAssignableFrom(z.ObjectType.TypeHolder)))
				{
					// A matched source object without a property list stops the whole import with
					// an exception.
					if (matchedOrmTypes.PropertiesList == null)
					{
						throw new Exception("Missing fields on mapping: found object " + matchedOrmTypes?.ObjectType?.ObjectId + " (" + matchedOrmTypes?.ObjectValue + ") that has no properties (the target class might no derive from IOrmTypeInfo?)");
					}
					else if (matchedOrmTypes.PropertiesList.Count != 1)
					{
						foreach (PropertyInfo listItem in matchedOrmTypes.PropertiesList)
						{
							if (!propertiesToHandle.Contains(listItem))
							{
								propertiesToHandle.Add(listItem);
							}
						}
					}
					else
					{
						if (!propertiesToHandle.Contains(matchedOrmTypes.PropertiesList[0]))
						{
							propertiesToHandle.Add(matchedOrmTypes.PropertiesList[0]);
						}
					}
				}
			}

			return propertiesToHandle;
		}

		protected void Compile(List<MappingContainer> mappingContainers)
		{
			// Builds two caches: an instantiation delegate per destination type and, per container
			// and ORM type, the column definitions Insert uses.
			List<PropertyInfo> propertiesToHandle = new List<PropertyInfo>();
			TypeDescriptor rootTypeDescriptor = MappingContainerContext.GetTypeDescriptor(typeof(T));

			List<IField> rootedFieldOrmTypeInfos = new List<IField>();

			rootedFieldOrmTypeInfos = _ContractService.GetSourceFields(_ContractService.CurrentDatabaseSession.SessionActions.Select(p => p.ActionId).ToList()).OfType<SystemField>().ToList<IField>();

			IEnumerable<TypeDescriptor> destinationTypes = null;

			// Here a mapping counts only when its rooted field equals a session source field under
			// ==, not by the name comparison used in GetFieldsToHandle.
			if (!_ContractService.GetOffSiteSettings().ImportAllFields.Value)
			{
				destinationTypes = mappingContainers.Where(c => c.Mappings.Any(p => p.Destination.MappingObject.GetAllMappingObjects().OfType<OrmTypeInfoMappingObject>().Any(z => rootedFieldOrmTypeInfos.Any(k => k == z.RootedField)))).SelectMany(c => c.DestinationTypes).Distinct();
			}
			else
			{
				destinationTypes = mappingContainers.Where(c => c.Mappings.Any(p => p.Destination.MappingObject.GetAllMappingObjects().OfType<OrmTypeInfoMappingObject>().Any())).SelectMany(c => c.DestinationTypes).Distinct();
			}

			foreach (TypeDescriptor destinationType in destinationTypes)
			{
				List<List<PropertyInfo>> propertyPaths = new List<List<PropertyInfo>>();

				IEnumerable<Mappings> mappingsPerContainer = null;
				
				if (!_ContractService.GetOffSiteSettings().ImportAllFields.Value)
				{
					mappingsPerContainer = mappingContainers.SelectMany(p => p.Mappings).Where(p => p.Destination.MappingObject.GetAllMappingObjects().OfType<OrmTypeInfoMappingObject>().Any(z => rootedFieldOrmTypeInfos.Any(k => k == z.RootedField)));
				}
				else
				{
					mappingsPerContainer = mappingContainers.SelectMany(p => p.Mappings).Where(p => p.Destination.MappingObject.GetAllMappingObjects().OfType<OrmTypeInfoMappingObject>().Any());
				}

				foreach (Mappings containerMapping in mappingsPerContainer)
				{
					foreach (ObjectMappingObject matchedOrmTypes in containerMapping.Source.MappingObject.GetAllMappingObjects().OfType<ObjectMappingObject>().Where(z => z.ObjectType == rootTypeDescriptor))
					{
						if (matchedOrmTypes.PropertiesList == null)
						{
							throw new Exception("Missing fields on mapping: found object " + matchedOrmTypes?.ObjectType?.ObjectId + " (" + matchedOrmTypes?.ObjectValue + ") that has no properties");
						}
						else if (matchedOrmTypes.PropertiesList.Count != 1)
						{
							foreach (PropertyInfo listItem in matchedOrmTypes.PropertiesList)
							{
								if (!propertiesToHandle.Contains(listItem))
								{
									propertiesToHandle.Add(listItem);
								}
							}
						}
						else
						{
							if (!propertiesToHandle.Contains(matchedOrmTypes.PropertiesList[0]))
							{
								propertiesToHandle.Add(matchedOrmTypes.PropertiesList[0]);
							}
						}
					}

					// Each destination property path with at least one element is kept;
					// BuildPropertyTree later uses all but its last property.
					OrmTypeInfoMappingObject destinationMapping = containerMapping.Destination.MappingObject as OrmTypeInfoMappingObject;

					if (destinationMapping != null && destinationMapping.PropertiesList.Count > 0)
					{
						propertyPaths.Add(destinationMapping.PropertiesList);
					}
				}

				// A delegate is built only the first time a destination type is seen, using the
				// ORM container's actual type for it.
				if (!_InstantiationExpressions.ContainsKey(destinationType.TypeHolder))
				{
					OrmTypeInfo destinationOrmTypeInfo = _ContractService.OrmTypeInfoContainer.TryGetAndRegisterOrmType(destinationType.TypeHolder);

					_InstantiationExpressions.Add(destinationType.TypeHolder, GetInstantiationExpressions(destinationOrmTypeInfo.ActualType, propertyPaths));
				}
			}

			// The CreatedByContextId field is added for types implementing the interface, so the
			// value HandleFkk fills in is also listed in the column definition.
			Type fkkType = typeof(IContainsCreatedByContextId);

			string propertyName = ReflectionHelper.GetPropertyNameFromExpression<IContainsCreatedByContextId>(p => p.CreatedByContextId);

			foreach (MappingContainer mappingContainer in mappingContainers)
			{
				IEnumerable<Mappings> mappingsPerContainer = null;

				if (!_ContractService.GetOffSiteSettings().ImportAllFields.Value)
				{
					mappingsPerContainer = mappingContainer.Mappings.Where(p => p.Destination.MappingObject.GetAllMappingObjects().OfType<OrmTypeInfoMappingObject>().Any(z => rootedFieldOrmTypeInfos.Any(k => k == z.RootedField)));
				}
				else
				{
					mappingsPerContainer = mappingContainer.Mappings.Where(p => p.Destination.MappingObject.GetAllMappingObjects().OfType<OrmTypeInfoMappingObject>().Any());
				}

				foreach (Mappings mapping in mappingsPerContainer)
				{
					OrmTypeInfoMappingObject filteredMapping = mapping.Destination.MappingObject as OrmTypeInfoMappingObject;

					if (filteredMapping != null)
					{
						if (filteredMapping.RootedField != null)
						{
							// Entries are keyed by container name and the rooted field's actual
							// ORM type; the cast to OrmField throws InvalidCastException if a
							// rooted field is another IField type.
							ColumnDefinitionPerTypeAndContainer matchingEntry = this._SourceFieldsCache.Where(p => p.Id == mappingContainer.Name && p.OrmType == ((OrmField)filteredMapping.RootedField).OrmTypeInfo.ActualType).FirstOrDefault();

							if (matchingEntry == null)
							{
								matchingEntry = new ColumnDefinitionPerTypeAndContainer();

								matchingEntry.OrmType = ((OrmField)filteredMapping.RootedField).OrmTypeInfo.ActualType;

								matchingEntry.Id = mappingContainer.Name;

								matchingEntry.OrmTypeInfo = ((OrmField)filteredMapping.RootedField).OrmTypeInfo;

								_SourceFieldsCache.Add(matchingEntry);
							}
							
							OrmTypeInfo ormTypeInfo = ((OrmField)filteredMapping.RootedField).OrmTypeInfo;

							// Properties marked AlwaysImport add their ORM field to the entry even
							// when no mapping targets them.
							foreach (PropertyInfo property in ormTypeInfo.ActualType.GetProperties().Where(p => p.CustomAttributes.Any(a => a.AttributeType == typeof(AlwaysImportAttribute))))
							{
								OrmField idField = ormTypeInfo.OrmFields.Where(z => z.FieldName == property.Name).FirstOrDefault();

								if (property != null)
								{
									if (!propertiesToHandle.Contains(property))
									{
										propertiesToHandle.Add(property);
									}
								}

								if (idField != null)
								{
									if (!matchingEntry.OrmFields.Contains(idField))
									{
										matchingEntry.OrmFields.Add(idField);
									}
								}
							}

							if (fkkType.IsAssignableFrom(ormTypeInfo.ActualType))
							{
								if (ormTypeInfo != null)
								{
									OrmField fkkField = ormTypeInfo.OrmFields.Where(z => z.FieldName == propertyName).FirstOrDefault();

									if (fkkField != null)
									{
										if (!matchingEntry.OrmFields.Contains(fkkField))
										{
											matchingEntry.OrmFields.Add(fkkField);
										}
									}
								}
							}
							
							// Each field is listed once per entry, however many mappings point at
							// it.
							if (!matchingEntry.OrmFields.Contains((OrmField)filteredMapping.RootedField))
							{
								matchingEntry.OrmFields.Add((OrmField)filteredMapping.RootedField);
							}
						}
					}
				}

				// Destination types whose ORM type has no entry yet get one flagged DoNotUse, so
				// Insert can still find them and recurse into their foreign keys without inserting
				// them; types the ORM container cannot register are skipped.
				if (mappingsPerContainer.Any())
				{
					foreach (Type type in mappingsPerContainer.Select(p => p.Destination.MappingObject.ObjectType.TypeHolder).Distinct())
					{
						OrmTypeInfo ormTypeInfoType = _ContractService.OrmTypeInfoContainer.TryGetAndRegisterOrmType(type);

						ColumnDefinitionPerTypeAndContainer matchingEntry = this._SourceFieldsCache.Where(p => p.Id == mappingContainer.Name && p.OrmType == ormTypeInfoType?.ActualType).FirstOrDefault();

						if (matchingEntry == null && ormTypeInfoType != null)
						{
							matchingEntry = new ColumnDefinitionPerTypeAndContainer();

							matchingEntry.OrmType = ormTypeInfoType.ActualType;

							matchingEntry.Id = mappingContainer.Name;

							matchingEntry.OrmTypeInfo = ormTypeInfoType;

							matchingEntry.DoNotUse = true;

							_SourceFieldsCache.Add(matchingEntry);
						}
					}
				}
			}
		}

		private MethodInfo GetMethodInfoCreateAssignments()
		{
			if (DbDataImportMapper<T>._CreateAssignmentsMethod == null)
			{
				DbDataImportMapper<T>._CreateAssignmentsMethod =
				GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
				         .Where(p => p.Name == "CreateAssignmentsGeneric").FirstOrDefault();
			}

			return DbDataImportMapper<T>._CreateAssignmentsMethod;
		}

		private void CreateAssignments(List<MappingContainer> mappingContainers, IDataReader reader)
		{
			// Invoked through reflection so that the generic method can be closed over the
			// extended type, which is known only at runtime.
			GetMethodInfoCreateAssignments().MakeGenericMethod(_ExtendedType).Invoke(this, new object[] { mappingContainers, reader });
		}

		private void CreateAssignmentsGeneric<TExtended>(List<MappingContainer> mappingContainers, IDataReader reader)
			where TExtended : T, new()
		{
			foreach (var fieldToHandle in _FieldsToHandle)
			{
				// Example: fields A at ordinal 3, B at ordinal 1 and C absent from the reader give
				// the list [B, A] after the final sort; holders of other extended types are
				// dropped by that sort's type filter.
				var assignment = new ImportAssignmentCompilationHolder<TExtended>();

				// A mapped property with no matching reader column yields a negative ordinal and
				// is skipped.
				assignment.Ordinal = GetOrdinalFromFieldName(reader, fieldToHandle.Name);

				if (assignment.Ordinal >= 0)
				{
					assignment.Expression = DataReaderHelper.AssignReads<TExtended>(_ContractService.OrmTypeInfoContainer, fieldToHandle, assignment.Ordinal);

					// Only the first assignment per column ordinal is kept, so two fields
					// resolving to one column are read once.
					if (!(from iasg in _AssignmentExpressions.OfType<ImportAssignmentCompilationHolder<TExtended>>()
					      where iasg.Ordinal == assignment.Ordinal
					      select iasg).Any())
					{
						_AssignmentExpressions.Add(assignment);
					}
				}
			}

			// order matters!
			_AssignmentExpressions = _AssignmentExpressions.OfType<ImportAssignmentCompilationHolder<TExtended>>().OrderBy(p => p.Ordinal).ToList<object>();
		}

		private static List<PropertyTree> BuildPropertyTree(List<List<PropertyInfo>> e)
		{
			// Flattens all paths into one list of nodes, skipping each path's last property, which
			// is the value to be assigned rather than an object to create.
			List<PropertyTree> ret = new List<PropertyTree>();

			for (int i = 0; i < e.Count; i++)
			{
				List<PropertyInfo> currentProperties = e[i];

				PropertyTree lastPropertyTree = null;

				for (int j = 0; j < currentProperties.Count - 1; j++)
				{
					// Nodes are found by PropertyInfo across the whole list, so a property met
					// again reuses its node. Example: paths [Customer, Address, City] and
					// [Customer, Name] give Customer as a root and Address as its child; the
					// second path adds nothing.
					PropertyTree currentPropertyTree =
					ret
						.Where(p => p.Property == currentProperties[j])
						.FirstOrDefault();
				
					bool isRealized = true;

				
					if (currentPropertyTree == null)
					{
						isRealized = false;
						currentPropertyTree = new PropertyTree();

						currentPropertyTree.Property = currentProperties[j];
						
						ret.Add(currentPropertyTree);
					}

					// Only newly created nodes are linked to the previous node; a reused node
					// keeps the parent it got first, and a path's first node stays a root.
					if (lastPropertyTree != null && !isRealized)
					{
						currentPropertyTree.Parent = lastPropertyTree;
						lastPropertyTree.Children.Add(currentPropertyTree);
					}

					lastPropertyTree = currentPropertyTree;
				}
			}

			return ret;
		}

		private static MemberBinding Recurse(PropertyTree k)
		{
			MemberBinding ret = null;

			// Children are bound first, so a node's binding creates its property's object and,
			// inside it, all of its descendants.
			MemberBinding[] subList = new MemberBinding[k.Children.Count];

			if (k.Children.Count > 0)
			{
				for (int i = 0; i < k.Children.Count; i++)
				{
					subList[i] = Recurse(k.Children[i]);
				}
			}

			// Expression.New needs a parameterless constructor on the property type, otherwise
			// building the delegate throws ArgumentException.
			NewExpression newMemberExpressionMost = Expression.New(k.Property.PropertyType);

			MemberAssignment currentMemberMost = Expression.Bind(k.Property,
			                                                             newMemberExpressionMost);

			if (subList.Length > 0)
			{
				Expression.MemberInit(newMemberExpressionMost, subList);

				MemberInitExpression memberK = Expression.MemberInit(newMemberExpressionMost, subList);

				Expression.Assign(Expression.Variable(k.Property.PropertyType, k.Property.Name), memberK);

				// Example: Customer with child Address gives Customer = new CustomerType { Address
				// = new AddressType() }.
				ret = Expression.Bind(k.Property, memberK);
			}
			else
			{
				Expression.Assign(Expression.Variable(k.Property.PropertyType, k.Property.Name), newMemberExpressionMost);
				ret = currentMemberMost;
			}

			return ret;
		}

		private static Func<bool, object> GetInstantiationExpressions(Type e, List<List<PropertyInfo>> i)
		{
			Dictionary<PropertyInfo, System.Linq.Expressions.NewExpression> newMemberExpressions = new Dictionary<PropertyInfo, NewExpression>();

			// The bool parameter only gives the delegate its Func<bool, object> shape; the body
			// does not read it.
			ParameterExpression parm = System.Linq.Expressions.Expression.Parameter(typeof(bool), "i");
			
			NewExpression _New = Expression.New(e);

			Expression _Expression = null;

			List<PropertyTree> propertyTree = BuildPropertyTree(i);

			// Only root nodes become bindings on the new object; nested nodes are reached through
			// Recurse.
			MemberBinding[] memberList = new MemberBinding[propertyTree.Where(p => p.Parent == null).Count()];

			MemberBinding mostImportantMember = null;

			for (int j = 0; j < propertyTree.Where(p => p.Parent == null).Count(); j++)
			{
				PropertyTree memberSequence = propertyTree.Where(p => p.Parent == null).ToList()[j];

				MemberBinding currentMember = Recurse(memberSequence);

				NewExpression newMemberExpressionMost = Expression.New(memberSequence.Property.PropertyType);

				MemberAssignment currentMemberMost = Expression.Bind(memberSequence.Property,
				                                                             newMemberExpressionMost);

				if (currentMember != null)
				{
					mostImportantMember = currentMember;
				}
				else
				{
					mostImportantMember = currentMemberMost;
				}

				memberList[j] = mostImportantMember;
			}

			// With no paths the delegate only calls the parameterless constructor. Example: type
			// Invoice with path [Customer, Street] gives new Invoice { Customer = new
			// CustomerType() }.
			if (memberList.Length > 0)
			{
				_Expression = Expression.MemberInit(_New, memberList);
			}
			else
			{
				_Expression = _New;
			}
			
			// Compilation happens once per destination type, because Compile caches the result in
			// _InstantiationExpressions.
			return Expression.Lambda<Func<bool, object>>(_Expression, parm).Compile();
		}

		// Source text of a generated class file: the namespace holds the class, the class one public
		// field per line.
		private const string template = "namespace %NAMESPACE%\r\n{\r\n%CLASSES%\r\n}\r\n";

		private const string subtemplatebegin = "\tpublic partial class %CLASSNAME%\r\n\t{\r\n%FIELDS%\r\n\t}";

		private const string subtemplatefield = "\t\tpublic %FIELDTYPE% %FIELDNAME%;";

		public void CreateClassFile(List<ClassFieldDescriptor> classDescription, string nameSpace, string className)
		{
			// The file name is fixed and resolves relative to the process's current directory.
			string filepath = string.Format(@"testgeneratedclass.cs", className);

			CreateClassFile(classDescription, nameSpace, className, filepath);
		}

		public void CreateClassFile(List<ClassFieldDescriptor> classDescription, string nameSpace, string className, string filepath)
		{
			// Placeholders are filled by plain text replacement, so names and type names go into
			// the source as given, without escaping.
			string buffer = template.Replace("%NAMESPACE%", nameSpace);

			string partialClassDef = subtemplatebegin.Replace("%CLASSNAME%", className);

			string fieldPartBuffer = string.Empty;

			foreach (ClassFieldDescriptor k in classDescription)
			{
				// Fields are joined by CRLF with none after the last. Example: two descriptors
				// give an Id line and a Name line separated by one CRLF.
				if (!string.IsNullOrEmpty(fieldPartBuffer))
				{
					fieldPartBuffer += "\r\n";
				}

				fieldPartBuffer += subtemplatefield.Replace("%FIELDTYPE%", k.TypeName).Replace("%FIELDNAME%", k.FieldName);
			}

			partialClassDef = partialClassDef.Replace("%FIELDS%", fieldPartBuffer);

			buffer = buffer.Replace("%CLASSES%", partialClassDef);

			// The file is overwritten, not appended to.
			StreamWriter streamwriter = new StreamWriter(filepath, false);

			streamwriter.Write(buffer);

			streamwriter.Flush();

			streamwriter.Close();

			streamwriter.Dispose();
		}

		public List<ClassFieldDescriptor> GetClassDescription(IDataReader reader)
		{
			List<ClassFieldDescriptor> ret = new List<ClassFieldDescriptor>();

			for (int i = 0; i < reader.FieldCount; i++)
			{
				ClassFieldDescriptor k = new ClassFieldDescriptor();

				// Names come from DataReaderHelper.CorrectPropertyName, which also receives the
				// ordinal.
				k.FieldName = GetFieldNameFromOrdinal(reader, i);

				Type fieldType = reader.GetFieldType(i);

				k.TypeName = fieldType.FullName;

				// Types other than string and byte[] are written nullable so the generated fields
				// can hold database nulls. Example: an Int32 column gives System.Int32?, while a
				// string column stays System.String.
				if (fieldType != typeof(string) && fieldType != typeof(byte[]))
				{
					k.TypeName += "?";
				}

				k.Ordinal = i;

				ret.Add(k);
			}

			return ret;
		}

		public string GetFieldNameFromOrdinal(IDataReader reader, int ordinal)
		{
			return DataReaderHelper.CorrectPropertyName(reader.GetName(ordinal), ordinal);
		}

		public int GetOrdinalFromFieldName(IDataReader reader, string fieldName)
		{
			// Starts at -1 and returns whatever the helper leaves in it; callers treat a negative
			// result as no such column.
			int ordinal = -1;

			DataReaderHelper.TryGetOrdinalFromFieldName(reader, fieldName, ref ordinal);

			return ordinal;
		}

		public Type oleDbToNetTypeConverter(int oleDbTypeNumber)
		{
			// Maps numeric type codes to .NET types; several codes share a type, and an unlisted
			// code such as 1 or 15 throws.
			switch (oleDbTypeNumber)
			{
				case 0:
					return typeof(Nullable);
				
				case 2:
					return typeof(Int16);
				
				case 3:
					return typeof(Int32);
				
				case 4:
					return typeof(Single);
				
				case 5:
					return typeof(Double);
				
				case 6:
					return typeof(Decimal);
				
				case 7:
					return typeof(DateTime);
				
				case 8:
					return typeof(String);
				
				case 9:
					return typeof(Object);
				
				case 10:
					return typeof(Exception);
				
				case 11:
					return typeof(Boolean);
				
				case 12:
					return typeof(Object);
				
				case 13:
					return typeof(Object);
				
				case 14:
					return typeof(Decimal);
				
				case 16:
					return typeof(SByte);
				
				case 17:
					return typeof(Byte);
				
				case 18:
					return typeof(UInt16);
				
				case 19:
					return typeof(UInt32);
				
				case 20:
					return typeof(Int64);
				
				case 21:
					return typeof(UInt64);
				
				case 64:
					return typeof(DateTime);
				
				case 72:
					return typeof(Guid);
				
				case 128:
					return typeof(Byte[]);
				
				case 129:
					return typeof(String);
				
				case 130:
					return typeof(String);
				
				case 131:
					return typeof(Decimal);
				
				case 133:
					return typeof(DateTime);
				
				case 134:
					return typeof(TimeSpan);
				
				case 135:
					return typeof(DateTime);
				
				case 138:
					return typeof(Object);
				
				case 139:
					return typeof(Decimal);
				
				case 200:
					return typeof(String);
				
				case 201:
					return typeof(String);
				
				case 202:
					return typeof(String);
				
				case 203:
					return typeof(String);
				
				case 204:
					return typeof(Byte[]);
				
				case 205:
					return typeof(Byte[]);
				
				default:
					throw (new Exception("oleDbToNetTypeConverter: failed to decode type"));
			}
		}

		#endregion

		#endregion

		#endregion

		#region Types

		public class DataContainer
		{
		}

		public class ClassFieldDescriptor
		{
			/// <summary>
			/// Type name text as written into generated source, ending in ? for nullable value
			/// types.
			/// </summary>
			private string _TypeName;

			public string TypeName
			{
				get
				{
					return _TypeName;
				}
				set
				{
					_TypeName = value;
				}
			}

			private string _FieldName;

			public string FieldName
			{
				get
				{
					return _FieldName;
				}
				set
				{
					_FieldName = value;
				}
			}

			private int _Ordinal;

			public int Ordinal
			{
				get
				{
					return _Ordinal;
				}
				set
				{
					_Ordinal = value;
				}
			}
		}

		public class PropertyTree
		{
			/// <summary>
			/// The property whose object this node creates; its children are properties further
			/// along the same paths.
			/// </summary>
			private PropertyInfo                _Property;

			public PropertyInfo Property
			{
				get
				{
					return _Property;
				}
				set
				{
					_Property = value;
				}
			}

			private PropertyTree _Parent;

			public PropertyTree Parent
			{
				get
				{
					return _Parent;
				}
				set
				{
					_Parent = value;
				}
			}

			/// <summary>
			/// The list is created with the node and has only a getter, so tree building adds
			/// children to it in place.
			/// </summary>
			private List<PropertyTree> _Children = new List<PropertyTree>();

			public List<PropertyTree> Children
			{
				get
				{
					return _Children;
				}
			}
		}

		#endregion
	}
}
