using System.Collections.Generic;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Export;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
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
