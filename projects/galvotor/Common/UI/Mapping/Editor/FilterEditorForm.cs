/*
 * A themeable dialog for editing a filter expression in an embedded FilterEditorControl and then
 * confirming or cancelling it. Callers set RootOrmType, OrmTypeInfoContainer and Expression, show
 * the form, and read Expression, DynamicLinqFilter and PropertyCollectionHolder back; the last
 * three pass straight through to the control. The field-picker button opens a FilterPickerForm
 * with the same type information and, on OK, copies its expression, LINQ query and property list
 * into the control. Editing the text by hand disables OK once the text differs from the last
 * accepted expression; only a successful pick enables it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using galvotor.Common.UI.Profile;
using galvotor.Library.UI.Style.ThemeableForms;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.BaseObjects;

namespace galvotor.Common.UI.Mapping.Editor
{
    public partial class FilterEditorForm : ThemeableFormBase
    {        // Fields
        private galvotor.Common.UI.Profile.LanguageItems _LanguageItems = null;
        private Type _RootOrmType = null;
        private OrmTypeInfoContainer _OrmTypeInfoContainer = null;
        /// <summary>
        /// Last accepted expression: set by the Expression setter and after a successful pick; the
        /// text box is compared against it on every change.
        /// </summary>
        private String _OriginalExpression = null;
        /// <summary>
        /// Set false together with disabling OK and true after a pick; the Cancel button itself is
        /// not touched.
        /// </summary>
        private Boolean _CancelButtonEnabled = true;

        // Constructors
        public FilterEditorForm()
        {
            InitializeComponent();
            this.SelectedLanguage = galvotor.Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode;
            // Attached after InitializeComponent, so the designer's initial empty Expression does
            // not trigger the OK check.
            this.filterEditorControl.expressionTextBox.TextChanged += new EventHandler(expressionTextBox_TextChanged);
        }

        // Properties
        public Type RootOrmType
        {
            get { return _RootOrmType; }
            set { _RootOrmType = value; }
        }
        public OrmTypeInfoContainer OrmTypeInfoContainer
        {
            get 
            { 
                return _OrmTypeInfoContainer; 
            }
            set
            {
                _OrmTypeInfoContainer = value;
            }
        }
        public string Expression
        {
            get
            {
                return this.filterEditorControl.Expression;
            }
            set
            {
                // The original is stored before the text box changes, so the TextChanged that
                // follows sees equal text and leaves OK enabled.
                _OriginalExpression = value;
                this.filterEditorControl.Expression = value;
            }
        }
        public string DynamicLinqFilter
        {
            get
            {
                return this.filterEditorControl.DynamicLinqStatement;
            }
            set
            {
                this.filterEditorControl.DynamicLinqStatement = value;
            }
        }
        public List<PropertyDescriptorString> PropertyCollectionHolder
        {
            get
            {
                return this.filterEditorControl.PropertyCollectionHolder;
            }
            set
            {
                this.filterEditorControl.PropertyCollectionHolder = value;
            }
        }

        // Methods protected override
        protected override void SetLanguage(string languageCode)
        {
            base.SetLanguage(languageCode);
            // Captions come from the language items for SelectedLanguage and replace the fixed
            // texts the designer set.
            _LanguageItems = galvotor.Library.Language.LanguageManager.Language<galvotor.Common.UI.Profile.LanguageItems>(this.SelectedLanguage);
            this.Text = _LanguageItems.MappingFilterEditorFormText;
            this.btnOk.Text = _LanguageItems.MappingFilterEditorFormBtnOkText;
            this.btnCancel.Text = _LanguageItems.MappingFilterEditorFormBtnCancelText;
            this.btnFieldPicker.Text = _LanguageItems.MappingFilterEditorFormBtnFieldPickerText;
        }
        // Methods private
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult on a modal form closes it and hands this value back from
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        private void btnFieldPicker_Click(object sender, EventArgs e)
        {
            FilterPickerForm form = new FilterPickerForm();
            form.OrmTypeInfoContainer = this._OrmTypeInfoContainer;
            form.RootOrmType = this._RootOrmType;
            form.SelectedField = this.filterEditorControl.Expression;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // This assignment fires TextChanged while the old original is still stored, which
                // can disable OK; the steps below then re-enable it and record the new text as the
                // original.
                this.filterEditorControl.Expression = form.SelectedField;
                this.filterEditorControl.DynamicLinqStatement = form.DynamicLinqQuery;
                this.filterEditorControl.PropertyCollectionHolder = form.PropertyCollectionHolder;
                this.btnOk.Enabled = true;
                this._CancelButtonEnabled = true;
                this._OriginalExpression = this.filterEditorControl.expressionTextBox.Text;
            }
        }
        private void expressionTextBox_TextChanged(Object sender, EventArgs e)
        {
            // Only a mismatch acts: bringing the text back to the original does not re-enable OK.
            if (this.filterEditorControl.expressionTextBox.Text != this._OriginalExpression)
            {
                this._CancelButtonEnabled = false;
                this.btnOk.Enabled = this._CancelButtonEnabled;
            }
        }
    }
}
