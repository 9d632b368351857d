/*
 * Edits an OData connection string for the SAP S/4HANA Cloud provider. The constructor builds the
 * layout, loads localized label texts, fills the mode combo with three authentication modes and
 * then subscribes to selection changes, which show only the rows the chosen mode needs. Reading
 * ConnectionString copies every text field into a connection object and serializes it through the
 * string builder. Assigning it parses the string back, fills the same fields and selects the
 * matching mode.
 */
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud;
using galvotor.Library.DevExpressEx.Data;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.WinForms.Mvc;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    public partial class ODataSAP4HanaCloudConnectionEditor : ConnectionEditorBase
    {
        /// <summary>
        /// Assigned by UpdateLanguage; the constructor reads it to build the combo item
        /// descriptions.
        /// </summary>
        private LanguageItems language;

        public ODataSAP4HanaCloudConnectionEditor()
        {
            InitializeComponent();
            // Must run before the items are added, because it assigns language; otherwise the
            // descriptions below would be read from a null field.
            UpdateLanguage();

            // The first argument is the mode key. It must match the switch cases in the selection
            // handler and the AuthenticationType values that SetConnectionString compares against.
            // The second argument is only the displayed text.
            comboBoxAuthenticationType.Items.Add(new AuthenticationModeItem("Basic", language.ODataSAPS4HanaCloudModeBasicAuthenticationComboBoxDescription));
            comboBoxAuthenticationType.Items.Add(new AuthenticationModeItem("ApiKey", language.ODataSAPS4HanaCloudModeAPIKeyAuthenticationComboBoxDescription));
            comboBoxAuthenticationType.Items.Add(new AuthenticationModeItem("CustomHeader1", language.ODataSAPS4HanaCloudModeCustomHeader1AuthenticationComboBoxDescription));

            // Subscribed after the items are added. Until a mode is selected, every row keeps its
            // designer default and stays visible.
            comboBoxAuthenticationType.SelectedValueChanged += ComboBoxAuthenticationType_SelectedValueChanged;
        }

        /// <summary>
        /// Resets every row to a base state (endpoint and mode shown, all credentials hidden), then
        /// reveals the rows for the selected key. For example, "ApiKey" leaves only the endpoint,
        /// mode and API key rows visible. A key with no matching case shows no credential rows.
        /// </summary>
        private void ComboBoxAuthenticationType_SelectedValueChanged(object sender, System.EventArgs e)
        {
            themeableLabel3.Visible = true;
            textBoxEndPoint.Visible = true;
            themeableLabel2.Visible = true;
            comboBoxAuthenticationType.Visible = true;

            themeableLabel1.Visible = false;
            textBoxUserName.Visible = false;
            themeableLabel9.Visible = false;
            textBoxPassword.Visible = false;

            themeableLabel4.Visible = false;
            textBoxAPIKey.Visible = false;

            themeableLabel13.Visible = false;
            themeableTextBox1.Visible = false;
            themeableLabel11.Visible = false;
            themeableTextBox2.Visible = false;

            var authenticationType = ((AuthenticationModeItem)comboBoxAuthenticationType.SelectedItem).AuthenticationType;
            switch (authenticationType)
            {
                case "Basic":
                    themeableLabel1.Visible = true;
                    textBoxUserName.Visible = true;
                    themeableLabel9.Visible = true;
                    textBoxPassword.Visible = true;
                    break;
                case "ApiKey":
                    themeableLabel4.Visible = true;
                    textBoxAPIKey.Visible = true;
                    break;
                case "CustomHeader1":
                    themeableLabel13.Visible = true;
                    themeableTextBox1.Visible = true;
                    themeableLabel11.Visible = true;
                    themeableTextBox2.Visible = true;
                    break;
            }
        }

        public override string ConnectionString
        {
            get { return GetConnectionString(); }
            set { SetConnectionString(value); }
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            language = LanguageManager.Language<LanguageItems>(SelectedLanguage);

            themeableLabel3.Text = language.ODataSAPS4HanaCloudEditorLabelWebserviceEndpoint;
            themeableLabel2.Text = language.ODataSAPS4HanaCloudModeBasicAuthenticationType;
            themeableLabel4.Text = language.ODataSAPS4HanaCloudEditorLabelAPIKey;
            themeableLabel1.Text = language.ODataSAPS4HanaCloudEditorLabelUserName;
            themeableLabel9.Text = language.ODataSAPS4HanaCloudConnectionEditorPassword;
            themeableLabel13.Text = language.ODataSAPS4HanaCloudEditorLabelCustomHeader1Key;
            themeableLabel11.Text = language.ODataSAPS4HanaCloudEditorLabelCustomHeader1Value;
        }

        /// <summary>
        /// Writes every credential field whatever the selected mode, so values typed for a hidden
        /// mode still reach the connection string.
        /// </summary>
        private string GetConnectionString()
        {
            var conn = new ODataSAPS4HanaCloudConnectionObject();
            // SelectedItem is null until a mode is chosen; then the object's default mode stays.
            var selectedMode = comboBoxAuthenticationType.SelectedItem as AuthenticationModeItem;
            if (selectedMode != null) conn.AuthenticationType = selectedMode.AuthenticationType;
            conn.EndPoint = textBoxEndPoint.Text;
            conn.APIKey = textBoxAPIKey.Text;
            conn.UserName = textBoxUserName.Text;
            conn.Password = textBoxPassword.Text;
            conn.CustomHeader1Key = themeableTextBox1.Text;
            conn.CustomHeader1Value = themeableTextBox2.Text;

            var builder = new ODataSAPS4HanaCloudConnectionStringBuilder();
            builder.SetConnectionObject(conn);
            return builder.ConnectionString;
        }

        private void SetConnectionString(string connectionString)
        {
            var builder = new ODataSAPS4HanaCloudConnectionStringBuilder { ConnectionString = connectionString };
            var conn = builder.GetConnectionObject();

            // Matches by key. FirstOrDefault returns null when the parsed mode is not one of the
            // three items, and the current selection is then left alone.
            var comboBoxItem =
                comboBoxAuthenticationType.Items.Cast<AuthenticationModeItem>().Where(x => x.AuthenticationType == conn.AuthenticationType).FirstOrDefault();

            if (comboBoxItem != null)
            {
                // Changing SelectedIndex raises SelectedValueChanged, so the visible rows follow
                // the loaded mode.
                comboBoxAuthenticationType.SelectedIndex = comboBoxAuthenticationType.Items.IndexOf(comboBoxItem);
            }
            // All fields are filled regardless of mode, mirroring GetConnectionString so a round
            // trip keeps the values of hidden modes.
            textBoxEndPoint.Text = conn.EndPoint;
            textBoxAPIKey.Text = conn.APIKey;
            textBoxUserName.Text = conn.UserName;
            textBoxPassword.Text = conn.Password;
            themeableTextBox1.Text = conn.CustomHeader1Key;
            themeableTextBox2.Text = conn.CustomHeader1Value;
        }

        private void ProfitXMLConnectionEditor_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Pairs a fixed mode key with its localized text. ToString returns the description, which
        /// is what a ComboBox displays for an item by default.
        /// </summary>
        private sealed class AuthenticationModeItem
        {
            public AuthenticationModeItem(string authenticationType, string description)
            {
                AuthenticationType = authenticationType;
                Description = description;
            }

            public string AuthenticationType { get; private set; }

            public string Description { get; private set; }

            public override string ToString()
            {
                return Description;
            }
        }
    }
}
