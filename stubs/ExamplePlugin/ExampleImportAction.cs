using System.Collections.Generic;
using System.Data;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Mapping;
using galvotor.Library.Orm.DataQuery;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Reflection;
using galvotor.OffSite.Objects.DbDataQuery;
using galvotor.Plugins.Base.Actions;
using galvotor.Plugins.Base.DataProviders;
using galvotor.Plugins.Base.Enums;

namespace galvotor.Plugins.Example
{
    /// <summary>
    /// Imports debtor open items: runs the query of the source connection (a table "OpenItems" with
    /// the columns of ExampleOpenItemRecord), maps each row onto a DebtorOpenItem and stores it in
    /// the contract database through DbDataImportMapper.
    /// </summary>
    public class ExampleImportAction : BaseImportAction
    {
        /// <summary>
        /// The query on the source; its clauses can be overridden or extended per contract.
        /// </summary>
        private static DbDataQuery CreateDefaultQuery()
        {
            var query = new DbDataQuery();
            query.SelectClause = "SELECT Code, DebtorCode, InvoiceNumber, InvoiceDate, Currency, Amount, OpenAmount";
            query.FromClause = "FROM OpenItems";
            query.OrderByClause = "ORDER BY Code";
            return query;
        }

        private DataConnectionConfigItem _SourceConnection;
        private DbDataQueryContainer<ExampleOpenItemRecord> _SourceQuery;

        public ExampleImportAction()
        {
        }

        /// <summary>
        /// The connection of the source system.
        /// </summary>
        public DataConnectionConfigItem SourceConnection
        {
            get
            {
                if (_SourceConnection == null)
                {
                    _SourceConnection = new DataConnectionConfigItem();
                }
                return _SourceConnection;
            }
            set => _SourceConnection = value;
        }

        /// <summary>
        /// The query on the source connection.
        /// </summary>
        public DbDataQueryContainer<ExampleOpenItemRecord> SourceQuery
        {
            get
            {
                if (_SourceQuery == null)
                {
                    _SourceQuery = new DbDataQueryContainer<ExampleOpenItemRecord>(SourceConnection, CreateDefaultQuery());
                }
                return _SourceQuery;
            }
        }

        /// <summary>
        /// The step a workflow names to run the import.
        /// </summary>
        public ActionSubTask Collect { get; } = new ActionSubTask();

        public override void RegisterActionSubTasks()
        {
            RegisterActionSubTask<ExampleImportAction>(a => a.Collect);
        }

        public override void ExecuteImport()
        {
            var mapper = new DbDataImportMapper<ExampleOpenItemRecord>(this, _ContractService, _SessionAction);
            mapper.ApplyMappingsAndSave(new List<MappingContainer> { CreateOpenItemMapping() },
                () => ((IReaderDataQueryDefinition)SourceQuery.QueryDefinition).GetDataReader(), false, InsertMethodEnum.Insert);
        }

        /// <summary>
        /// Source row onto DebtorOpenItem: the codes and the invoice as they are, the amount as the
        /// original and the open amount in foreign currency.
        /// </summary>
        public MappingContainer CreateOpenItemMapping()
        {
            MappingContainer container = GetMappingContainerContext().CreateMappingContainer(nameof(ExampleImportAction) + "." + nameof(DebtorOpenItem), MappingContainerTypeEnum.Import);
            container.ConfigItemContainerId = Id;
            container.AddRelation(typeof(DebtorOpenItem), typeof(ExampleOpenItemRecord));
            Map(container, nameof(DebtorOpenItem.Code), nameof(ExampleOpenItemRecord.Code));
            Map(container, nameof(DebtorOpenItem.DebtorCode), nameof(ExampleOpenItemRecord.DebtorCode));
            Map(container, nameof(DebtorOpenItem.InvoiceNumber), nameof(ExampleOpenItemRecord.InvoiceNumber));
            Map(container, nameof(DebtorOpenItem.InvoiceDate), nameof(ExampleOpenItemRecord.InvoiceDate));
            Map(container, nameof(DebtorOpenItem.FCCurrencyCode), nameof(ExampleOpenItemRecord.Currency));
            Map(container, nameof(DebtorOpenItem.OriginalAmountFC), nameof(ExampleOpenItemRecord.Amount));
            Map(container, nameof(DebtorOpenItem.OpenAmountFC), nameof(ExampleOpenItemRecord.OpenAmount));
            return container;
        }

        /// <summary>
        /// A mapping of the record's property onto the ORM field of DebtorOpenItem.
        /// </summary>
        private void Map(MappingContainer container, string fieldName, string recordProperty)
        {
            OrmTypeInfo ormTypeInfo = _ContractService.OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(DebtorOpenItem));
            var destination = new OrmTypeInfoMappingObject
            {
                ObjectType = container.MappingContainerContext.GetTypeDescriptor(typeof(DebtorOpenItem)),
                ObjectValue = fieldName,
                PropertiesList = CachedReflectionFunctions.GetPropertiesFromPath(typeof(DebtorOpenItem), fieldName),
                OrmTypeInfoType = typeof(DebtorOpenItem),
                RootedField = ormTypeInfo.OrmFields.First(f => f.FieldName == fieldName)
            };
            var source = new ObjectMappingObject
            {
                ObjectType = container.MappingContainerContext.GetTypeDescriptor(typeof(ExampleOpenItemRecord)),
                ObjectValue = recordProperty,
                PropertiesList = CachedReflectionFunctions.GetPropertiesFromPath(typeof(ExampleOpenItemRecord), recordProperty)
            };
            container.AddMapping(destination, source);
        }
    }
}
