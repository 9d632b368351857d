/*
 * Runs in two stages: RegisterMappingContainers builds one export container relating
 * ExampleOpenItemExport to DebtorOpenItem and registers it, with a usage entry, under this
 * action's Id. Map then adds one pair per field, resolving the ORM field by name. ExecuteExport
 * later reads every DebtorOpenItem row of the contract database, sorted by Code. It writes a
 * header and one line per item into openitems.csv under the export path, filling each line by
 * direct assignment of the same six fields. It then copies that single file to
 * DestinationFolder.Value.
 */
using System.Collections.Generic;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Export;
using galvotor.Library.Mapping;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Reflection;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.Plugins.Base.Actions;
using galvotor.Plugins.Base.FileTransfer;

namespace galvotor.Plugins.Example
{
    /// <summary>
    /// Exports the debtor open items of the contract database as a text file (a header line, then
    /// one line per item, fields separated by ';') and transfers it to the destination folder.
    /// </summary>
    public class ExampleExportAction : BaseExportAction
    {
        public const string FileName = "openitems.csv";

        private ConfigItemBase<string> _DestinationFolder;

        public ExampleExportAction()
        {
        }

        /// <summary>
        /// The folder the export file is delivered to; it is created when missing.
        /// </summary>
        public ConfigItemBase<string> DestinationFolder
        {
            get
            {
                if (_DestinationFolder == null)
                {
                    _DestinationFolder = new ConfigItemBase<string>();
                    _DestinationFolder.Type = ConfigItemTypeEnum.STRING;
                }
                return _DestinationFolder;
            }
            set => _DestinationFolder = value;
        }

        /// <summary>
        /// The step a workflow names to run the export.
        /// </summary>
        public ActionSubTask Transfer { get; } = new ActionSubTask();

        public override void RegisterActionSubTasks()
        {
            RegisterActionSubTask<ExampleExportAction>(a => a.Transfer);
        }

        /// <summary>
        /// Declares the fields of the open items the export reads, as a mapping onto the export
        /// line that this action uses: an import of the session stores only the fields its
        /// actions use (unless the contract imports all fields).
        /// </summary>
        public override void RegisterMappingContainers()
        {
            MappingContainer container = GetMappingContainerContext().CreateMappingContainer(nameof(ExampleExportAction) + "." + nameof(ExampleOpenItemExport), MappingContainerTypeEnum.Export);
            container.ConfigItemContainerId = Id;
            container.AddRelation(typeof(ExampleOpenItemExport), typeof(DebtorOpenItem));
            Map(container, nameof(ExampleOpenItemExport.Code), nameof(DebtorOpenItem.Code));
            Map(container, nameof(ExampleOpenItemExport.DebtorCode), nameof(DebtorOpenItem.DebtorCode));
            Map(container, nameof(ExampleOpenItemExport.InvoiceNumber), nameof(DebtorOpenItem.InvoiceNumber));
            Map(container, nameof(ExampleOpenItemExport.Currency), nameof(DebtorOpenItem.FCCurrencyCode));
            Map(container, nameof(ExampleOpenItemExport.Amount), nameof(DebtorOpenItem.OriginalAmountFC));
            Map(container, nameof(ExampleOpenItemExport.OpenAmount), nameof(DebtorOpenItem.OpenAmountFC));
            IMappingRegistrationService registration = GetContractService().MappingRegistrationService;
            registration.RegisterMappingContainer(GetPlugin().Id, Id, container.Name, container, null, null, OffSiteMappingTypeEnum.Configuration);
            registration.MappingContainerUsages.Add(new MappingContainerUseDescriptor { ContractProductId = GetPlugin().Id, ConfigItemContainerId = Id, LinkedContractProductId = GetPlugin().Id, LinkedConfigItemContainerId = Id, Name = container.Name });
        }

        /// <summary>
        /// A mapping of the ORM field of DebtorOpenItem onto the property of the export line.
        /// </summary>
        private void Map(MappingContainer container, string lineProperty, string fieldName)
        {
            OrmTypeInfo ormTypeInfo = GetContractService().OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(DebtorOpenItem));
            var destination = new ObjectMappingObject
            {
                ObjectType = container.MappingContainerContext.GetTypeDescriptor(typeof(ExampleOpenItemExport)),
                ObjectValue = lineProperty,
                PropertiesList = CachedReflectionFunctions.GetPropertiesFromPath(typeof(ExampleOpenItemExport), lineProperty)
            };
            var source = new OrmTypeInfoMappingObject
            {
                ObjectType = container.MappingContainerContext.GetTypeDescriptor(typeof(DebtorOpenItem)),
                ObjectValue = fieldName,
                PropertiesList = CachedReflectionFunctions.GetPropertiesFromPath(typeof(DebtorOpenItem), fieldName),
                OrmTypeInfoType = typeof(DebtorOpenItem),
                RootedField = ormTypeInfo.OrmFields.First(f => f.FieldName == fieldName)
            };
            container.AddMapping(destination, source);
        }

        public override void ExecuteExport()
        {
            ActionDataHolder<ActionDataFileClass> file = _SessionAction.CreateNewFile<ExampleExportFiles, ActionDataHolder<ActionDataFileClass>>(f => f.OpenItems);
            file.Data.FileName = FileName;

            IActionDataHolder<ActionDataFileClass> holder = file;
            var handler = new AttributeHandler();
            var writer = new ExportTextFileWriter(_ContractService.ExportPath, ref holder) { Delimiter = ";", LineSeparator = "\n" };
            writer.WriteHeaderFromPropertyNames<ExampleOpenItemExport>(true, handler);
            foreach (DebtorOpenItem item in _ContractService.ContractDatabase.Session().GetTable<DebtorOpenItem>().ToList().OrderBy(i => i.Code))
            {
                writer.WriteObject(new ExampleOpenItemExport
                {
                    Code = item.Code,
                    DebtorCode = item.DebtorCode,
                    InvoiceNumber = item.InvoiceNumber,
                    Currency = item.FCCurrencyCode,
                    Amount = item.OriginalAmountFC,
                    OpenAmount = item.OpenAmountFC
                }, handler);
            }
            writer.FlushAndClose();

            var settings = new DiskTransferSettings { DestinationFolder = DestinationFolder.Value, CreateDestinationFolder = true };
            new ExportTextFilesTransfer(_ContractService.ExportPath, new List<IActionDataHolder<ActionDataFileClass>> { file }, settings).Transfer();
        }
    }
}
