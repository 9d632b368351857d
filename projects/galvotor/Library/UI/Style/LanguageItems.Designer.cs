using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
namespace galvotor.Library.UI.Style
{


    public class LanguageItems : LanguageItemsBase
    {
        private string dataGridContainerCreateExportMenuBtnExportToCsvCaption;
        private string dataGridContainerCreateExportMenuBtnExportToExcelCaption;
        private string themeableContentUserControlBaseApplyButtonText;
        private string themeableContentUserControlBaseSaveButtonText;
        private string themeableContentUserControlBaseCancelButtonText;
        private string themeableControlsFooterLinkLabel1;
        private string themeableControlsFooterLinkLabel3;
        private string dataGridContainerWithToolbarButtonCreateText;
        private string dataGridContainerWithToolbarButtonDeleteText;
        private string dataGridContainerWithToolbarButtonExportExcelText;
        private string dataGridContainerWithToolbarButtonExportDataSetText;
        private string dataGridContainerWithToolbarButtonExportCsvText;
        private string gridViewSelectorLabelText;
        private string dataGridContainerWithToolbarBandButtonsCaption;
        private string dataGridContainerWithToolbarBandRowSelectionCaption;
        private string fileLocationEditFormTitle;
        private string fileLocationEditFormLabelFileLocation;
        private string fileLocationEditFormButtonCancel;
        private string fileLocationEditFormButtonOk;

        [LanguageItem("Export To Csv")]
        public string DataGridContainerCreateExportMenuBtnExportToCsvCaption { get => dataGridContainerCreateExportMenuBtnExportToCsvCaption; set => dataGridContainerCreateExportMenuBtnExportToCsvCaption = value; }
        [LanguageItem("Export To Excel")]
        public string DataGridContainerCreateExportMenuBtnExportToExcelCaption { get => dataGridContainerCreateExportMenuBtnExportToExcelCaption; set => dataGridContainerCreateExportMenuBtnExportToExcelCaption = value; }
        [LanguageItem("Apply")]
        public string ThemeableContentUserControlBaseApplyButtonText { get => themeableContentUserControlBaseApplyButtonText; set => themeableContentUserControlBaseApplyButtonText = value; }
        [LanguageItem("Save")]
        public string ThemeableContentUserControlBaseSaveButtonText { get => themeableContentUserControlBaseSaveButtonText; set => themeableContentUserControlBaseSaveButtonText = value; }
        [LanguageItem("Cancel")]
        public string ThemeableContentUserControlBaseCancelButtonText { get => themeableContentUserControlBaseCancelButtonText; set => themeableContentUserControlBaseCancelButtonText = value; }
        [LanguageItem("Licensing Information")]
        public string ThemeableControlsFooterLinkLabel1 { get => themeableControlsFooterLinkLabel1; set => themeableControlsFooterLinkLabel1 = value; }
        [LanguageItem("Privacy Policy")]
        public string ThemeableControlsFooterLinkLabel3 { get => themeableControlsFooterLinkLabel3; set => themeableControlsFooterLinkLabel3 = value; }
        [LanguageItem("Create")]
        public string DataGridContainerWithToolbarButtonCreateText { get => dataGridContainerWithToolbarButtonCreateText; set => dataGridContainerWithToolbarButtonCreateText = value; }
        [LanguageItem("Delete")]
        public string DataGridContainerWithToolbarButtonDeleteText { get => dataGridContainerWithToolbarButtonDeleteText; set => dataGridContainerWithToolbarButtonDeleteText = value; }
        [LanguageItem("Export To Excel")]
        public string DataGridContainerWithToolbarButtonExportExcelText { get => dataGridContainerWithToolbarButtonExportExcelText; set => dataGridContainerWithToolbarButtonExportExcelText = value; }
        [LanguageItem("Export To DataSet")]
        public string DataGridContainerWithToolbarButtonExportDataSetText { get => dataGridContainerWithToolbarButtonExportDataSetText; set => dataGridContainerWithToolbarButtonExportDataSetText = value; }
        [LanguageItem("Export To Csv")]
        public string DataGridContainerWithToolbarButtonExportCsvText { get => dataGridContainerWithToolbarButtonExportCsvText; set => dataGridContainerWithToolbarButtonExportCsvText = value; }
        [LanguageItem("Views: ")]
        public string GridViewSelectorLabelText { get => gridViewSelectorLabelText; set => gridViewSelectorLabelText = value; }
        [LanguageItem("Buttons")]
        public string DataGridContainerWithToolbarBandButtonsCaption { get => dataGridContainerWithToolbarBandButtonsCaption; set => dataGridContainerWithToolbarBandButtonsCaption = value; }
        [LanguageItem("Selection")]
        public string DataGridContainerWithToolbarBandRowSelectionCaption { get => dataGridContainerWithToolbarBandRowSelectionCaption; set => dataGridContainerWithToolbarBandRowSelectionCaption = value; }
        [LanguageItem("Select file")]
        public string FileLocationEditFormTitle { get => fileLocationEditFormTitle; set => fileLocationEditFormTitle = value; }
        [LanguageItem("File")]
        public string FileLocationEditFormLabelFileLocation { get => fileLocationEditFormLabelFileLocation; set => fileLocationEditFormLabelFileLocation = value; }
        [LanguageItem("Cancel")]
        public string FileLocationEditFormButtonCancel { get => fileLocationEditFormButtonCancel; set => fileLocationEditFormButtonCancel = value; }
        [LanguageItem("Ok")]
        public string FileLocationEditFormButtonOk { get => fileLocationEditFormButtonOk; set => fileLocationEditFormButtonOk = value; }
    }
}
