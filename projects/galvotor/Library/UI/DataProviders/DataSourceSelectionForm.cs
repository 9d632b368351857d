/*
 * A dialog for adding a data source: the user picks a connection kind and types a connection
 * string. The constructor lists only the kinds that DataProviderTypeMap maps to a provider type,
 * then sets the texts for the selected language. On OK with a kind chosen, it builds a
 * DataSourceSelectionModel with a new Guid and closes. Cancel closes through the button's
 * DialogResult and leaves SelectedValue null.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Encryption;
using galvotor.Library.UI.DataProviders.Model;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableForms;

namespace galvotor.Library.UI.DataProviders
{
    /// <summary>
    /// Asks for a new data source: the connection kind (those with a data provider in the program)
    /// and the connection string. SelectedValue holds the data source after OK and stays null
    /// otherwise.
    /// </summary>
    public class DataSourceSelectionForm : ThemeableFormBase
    {
        public DataSourceSelectionForm()
        {
            InitializeComponent();
            // Enum.GetValues gives one entry per named member, so two names with the same value
            // would give the same item twice; Distinct keeps one.
            foreach (var dataConnectionType in Enum.GetValues(typeof(DataConnectionTypeEnum)).Cast<DataConnectionTypeEnum>().Distinct())
            {
                // Kinds without a provider type are left out, so ButtonOk_Click only sees kinds
                // for which GetProviderType gives a type, and its FullName call can run.
                if (DataProviderTypeMap.GetProviderType(dataConnectionType) != null)
                {
                    comboBoxConnectionType.Items.Add(dataConnectionType);
                }
            }
            // This runs after InitializeComponent, because it sets the texts of the controls
            // created there.
            UpdateLanguage();
        }

        public DataSourceSelectionModel SelectedValue { get; private set; }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            var languageItems = Language.LanguageManager.Language<LanguageItems>(SelectedLanguage);
            Text = languageItems.DataSourceSelectionFormText;
            labelConnectionType.Text = languageItems.DataSourceSelectionFormConnectionTypeLabel;
            labelConnectionString.Text = languageItems.DataSourceSelectionFormConnectionStringLabel;
            buttonOk.Text = languageItems.DataSourceSelectionFormButtonOk;
            buttonCancel.Text = languageItems.DataSourceSelectionFormButtonCancel;
        }

        /// <summary>
        /// Without a chosen kind the dialog stays open.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is chosen; the DropDownList style allows only
            // listed items.
            if (!(comboBoxConnectionType.SelectedItem is DataConnectionTypeEnum dataConnectionType))
            {
                return;
            }

            // The connection string is kept as the typed text, in the Template of the placeholder
            // string.
            SelectedValue = new DataSourceSelectionModel
            {
                Id = Guid.NewGuid(),
                Value = new DataConnectionProperties
                {
                    DataConnectionType = dataConnectionType,
                    ProviderTypeDescriptor = DataProviderTypeMap.GetProviderType(dataConnectionType).FullName,
                    ConnectionString = new ContractStringWithEncryptedPlaceholders { Template = textBoxConnectionString.Text }
                }
            };
            // Setting DialogResult closes the dialog when it is shown modally.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private ThemeableLabel labelConnectionType;
        private ThemeableComboBox comboBoxConnectionType;
        private ThemeableLabel labelConnectionString;
        private ThemeableTextBox textBoxConnectionString;
        private ThemeableButton buttonOk;
        private ThemeableButton buttonCancel;

        /// <summary>
        /// OK is the AcceptButton, so pressing Enter runs the same check as a click.
        /// </summary>
        private void InitializeComponent()
        {
            labelConnectionType = new ThemeableLabel();
            comboBoxConnectionType = new ThemeableComboBox();
            labelConnectionString = new ThemeableLabel();
            textBoxConnectionString = new ThemeableTextBox();
            buttonOk = new ThemeableButton();
            buttonCancel = new ThemeableButton();
            SuspendLayout();
            // 
            // labelConnectionType
            // 
            labelConnectionType.AutoSize = true;
            labelConnectionType.Location = new Point(12, 15);
            labelConnectionType.Name = "labelConnectionType";
            labelConnectionType.TabIndex = 0;
            // 
            // comboBoxConnectionType
            // 
            comboBoxConnectionType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxConnectionType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxConnectionType.Location = new Point(160, 12);
            comboBoxConnectionType.Name = "comboBoxConnectionType";
            comboBoxConnectionType.Size = new Size(360, 25);
            comboBoxConnectionType.TabIndex = 1;
            // 
            // labelConnectionString
            // 
            labelConnectionString.AutoSize = true;
            labelConnectionString.Location = new Point(12, 50);
            labelConnectionString.Name = "labelConnectionString";
            labelConnectionString.TabIndex = 2;
            // 
            // textBoxConnectionString
            // 
            textBoxConnectionString.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxConnectionString.Location = new Point(160, 47);
            textBoxConnectionString.Name = "textBoxConnectionString";
            textBoxConnectionString.Size = new Size(360, 25);
            textBoxConnectionString.TabIndex = 3;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.Location = new Point(314, 90);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(100, 30);
            buttonOk.TabIndex = 4;
            buttonOk.Click += ButtonOk_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(420, 90);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(100, 30);
            buttonCancel.TabIndex = 5;
            // 
            // DataSourceSelectionForm
            // 
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(532, 132);
            Controls.Add(labelConnectionType);
            Controls.Add(comboBoxConnectionType);
            Controls.Add(labelConnectionString);
            Controls.Add(textBoxConnectionString);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DataSourceSelectionForm";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
