/*
 * Edits one profile item through a drop-down of object types, a display-name box, a panel hosting
 * a type-specific editor control, and a test button that starts hidden. User actions go to a
 * ProfileItemController: a new drop-down selection calls UpdateProfileObjectType with the selected
 * Type, and the test button calls RunProfileTest and shows its messages in a message box.
 * SetController must run before either event can fire, because both handlers use the controller
 * without a null check. ProfileObjectTypes must be bound before SelectedProfileObjectType is read
 * or set, since the selectable values come from that list.
 */
using galvotor.Common.Objects.Profile;
using galvotor.Common.UI.Profile.Controller;
using galvotor.Common.UI.Profile.Controller.Interfaces;
using galvotor.Common.UI.Profile.Model;
using galvotor.Library.ConfigItems;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.WinForms.Mvc;
using galvotor.Library.Wrappers;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace galvotor.Common.UI.Profile.View
{
    public partial class ProfileItemView : ThemeableUserControlBase, IProfileItemView, IView
    {
        private ProfileItemController _controller;
        private IProfileObjectEditor _profileObjectEditor;
        private LanguageItems _language;

        /// <summary>
        /// Reads and writes the text box directly, with no backing field; the test result dialog
        /// also uses this value in its title.
        /// </summary>
        public string DisplayName { get { return textBoxDisplayName.Text; } set { textBoxDisplayName.Text = value; } }

        public IProfileObjectEditor ProfileObjectEditor
        {
            get { return _profileObjectEditor; }
            set
            {
                // Goes through SetProfileObjectEditor so the child control is swapped on the UI
                // thread, even when a worker thread assigns the editor.
                SetProfileObjectEditor(value);
            }
        }

        public ProfileItemView()
        {
            InitializeComponent();
            // UpdateLanguage writes to labels created by InitializeComponent, so the controls must
            // exist before any language update runs.
            this.SelectedLanguage = LanguageSetter.GlobalLanguageCode;
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();

            // Replaces the placeholder texts set in the designer with localized strings.
            _language = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            _labelTextBoxDisplayName.Text = _language.ProfileItemViewLabelDisplayNameText;
            _labelComboBoxObjectType.Text = _language.ProfileItemViewLabelProfileObjectTypeText;
            _groupBoxProperties.Text = _language.ProfileItemViewPropertiesGroupBoxText;
            _buttonTestProfile.Text = _language.ProfileItemViewButtonTestProfileText;
        }

        private void SetProfileObjectEditor(IProfileObjectEditor editor)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the same method again, so the swap has
                // finished when the setter returns.
                this.Invoke(new MethodInvoker(() => SetProfileObjectEditor(editor)));
                return;
            }

            if (_profileObjectEditor != null)
            {
                // The editor must be a Control, or this cast throws. The old editor is removed
                // before the new one is added, so the panel holds at most one editor.
                panelProfileObjectEditor.Controls.Remove((Control)_profileObjectEditor);
            }

            _profileObjectEditor = editor;

            if (_profileObjectEditor != null)
            {
                Control control = (Control)_profileObjectEditor;
                control.Dock = DockStyle.Fill;
                panelProfileObjectEditor.Controls.Add(control);
            }
        }

        public List<ProfileObjectTypeModel> ProfileObjectTypes 
        { 
            get 
            { 
                // Returns null when no list has been bound yet.
                return (List<ProfileObjectTypeModel>)comboBoxObjectType.DataSource; 
            } 
            set 
            {
                // Value and display members are set before DataSource, so each item's Type becomes
                // its value and its DisplayName becomes its text.
                comboBoxObjectType.ValueMember = ReflectionHelper.GetPropertyNameFromExpression<ProfileObjectTypeModel>(v => v.Type);
                comboBoxObjectType.DisplayMember = ReflectionHelper.GetPropertyNameFromExpression<ProfileObjectTypeModel>(v => v.DisplayName);
                comboBoxObjectType.DataSource = value;
            }
        }

        public Type SelectedProfileObjectType
        {
            // Returns null when nothing is selected.
            get { return (Type)comboBoxObjectType.SelectedValue; }
            set { comboBoxObjectType.SelectedValue = value; }
        }

        public bool CanTest 
        {
            get { return _buttonTestProfile.Visible; }
            set { _buttonTestProfile.Visible = value; }
        }

        public void SetController(IController controller)
        {
            // Any controller that is not a ProfileItemController throws InvalidCastException here.
            _controller = (ProfileItemController)controller;
        }

        private void comboBoxObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            _controller.UpdateProfileObjectType((Type)comboBoxObjectType.SelectedValue);
        }

        private void buttonTestProfile_Click(object sender, EventArgs e)
        {
            // The test runs on the UI thread, so the view stays unresponsive until it returns.
            BaseLocalizableResultWrapper resultObjects = _controller.RunProfileTest();
            ILocalizedString message;
            MessageBoxIcon icon;
            
            if (resultObjects.IsSuccessful)
            {
                message = resultObjects.GetInformationMessages();
                icon = MessageBoxIcon.Information;
            }
            else
            {
                message = resultObjects.GetErrorMessages();
                icon = MessageBoxIcon.Error;
            }
            // With a display name of "Mail" and a button text of "Test", the dialog title is "Mail
            // - Test".
            MessageBox.Show(message.GetString(SelectedLanguage), DisplayName + " - " + _buttonTestProfile.Text, MessageBoxButtons.OK, icon);
        }
    }
}
