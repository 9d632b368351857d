/*
 * Lists profiles in a grid with a toolbar and checkbox row selection, showing two unbound columns
 * whose cell values a handler reads from each ProfileItemModel. The EditEnabled flag switches
 * three things together: the shared ProfileForm as the grid's custom edit form, and the grid's
 * add, delete and edit permissions. Deleting rows sends each profile to the controller and cancels
 * the grid's own removal. The constructor creates the edit form, so SetController can hand it the
 * controller afterwards. SetModel binds the model's Profiles list and fits the column widths.
 */
using galvotor.Common.Objects.Profile;
using galvotor.Common.UI.Profile.Controller;
using galvotor.Common.UI.Profile.Controller.Interfaces;
using galvotor.Common.UI.Profile.Forms;
using galvotor.Common.UI.Profile.Model;
using galvotor.Library.ConfigItems;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.WinForms.Mvc;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Linq;
using System.Windows.Forms;

namespace galvotor.Common.UI.Profile.View
{
    public partial class ProfileListView : ThemeableUserControlBase, IProfileListView, IView
    {
        private ProfileListController _controller;
        private ProfileListModel _model;
        /// <summary>
        /// Caches the grid's view so the unbound-data handler can be attached to it.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView _detailViewImplementationControls;
        /// <summary>
        /// Starts as true, so the first SetGridEditMode call in InitializeUi turns editing on.
        /// </summary>
        private bool _editEnabled = true;
        /// <summary>
        /// One form instance is reused for every edit and receives the same controller as this
        /// view.
        /// </summary>
        private ProfileForm _editForm;
        private LanguageItems _language;

        public ProfileListView()
        {
            // InitializeUi reads _language for the column captions, so the language code is set
            // before initialization.
            this.SelectedLanguage = LanguageSetter.GlobalLanguageCode;
            InitializeComponent();
            InitializeUi();
        }

        public void SetController(IController controller)
        {
            _controller = (ProfileListController)controller;
            _editForm.SetController(_controller);
        }

        public void SetModel(ProfileListModel model)
        {
            _model = model;
            // Rebinds the grid right away, so the model must not be null.
            RefreshUi();
        }

        public bool EditEnabled 
        {
            get { return _editEnabled; } 
            set 
            {
                // Only a real change triggers a grid update.
                if (_editEnabled != value)
                {
                    _editEnabled = value;
                    UpdateEditMode();
                }
            }
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();

            // Only caches the language items here; the column captions are set once in
            // InitializeUi.
            _language = LanguageManager.Language<LanguageItems>(SelectedLanguage);
        }

        private void UpdateEditMode()
        {
            SetGridEditMode();
        }

        private void InitializeUi()
        {
            threeItemGridControl.GridBorderWidth = 2;

            threeItemGridControl.SelectionMode = DataGridContainer.SelectionModeEnum.CheckboxSelectorColumn;

            _detailViewImplementationControls = threeItemGridControl.GridView;

            _editForm = new ProfileForm();
            SetGridEditMode();

            // Each column's FieldName matches a case in GridView_CustomUnboundColumnData, which
            // supplies the cell values for that column.
            AddUnboundColumn(_language.ProfileListViewColumnProfileType, nameof(Model.ProfileItemModel.ProfileObjectTypeName), DevExpress.Data.UnboundColumnType.String);
            AddUnboundColumn(_language.ProfileListViewColumnProfileDisplayName, nameof(Model.ProfileItemModel.DisplayName), DevExpress.Data.UnboundColumnType.String);

            threeItemGridControl.RowsDeleting += RowsDeleting;
            _detailViewImplementationControls.CustomUnboundColumnData += GridView_CustomUnboundColumnData;

            _detailViewImplementationControls.CustomUnboundColumnData += GridView_CustomUnboundColumnData;
        }

        private void RowsDeleting(object sender, RowsDeletingEventArgs e)
        {
            // Rows that are not ProfileItemModel are skipped.
            foreach (var model in e.Rows.OfType<ProfileItemModel>())
            {
                _controller.DeleteProfile(model);
            }

            // Cancelling stops the grid from removing the rows itself; deletion is left to the
            // controller.
            e.Cancel = true;
        }

        private void SetGridEditMode()
        {
            if (_editEnabled)
            {
                threeItemGridControl.CustomEditForm = _editForm;
            }
            else
            {
                // A null edit form together with the three false flags leaves the grid read-only.
                threeItemGridControl.CustomEditForm = null;
            }

            threeItemGridControl.AllowAddRows = _editEnabled;
            threeItemGridControl.AllowDeleteRows = _editEnabled;
            threeItemGridControl.AllowEditRows = _editEnabled;
        }

        private void GridView_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // Only requests for data are handled; values typed into these cells are never written
            // back to the model.
            if (e.IsGetData)
            {
                ProfileItemModel model = (ProfileItemModel)e.Row;

                switch (e.Column.FieldName)
                {
                    // Any other field name leaves e.Value unset, so that cell stays empty.
                    case nameof(Model.ProfileItemModel.ProfileObjectTypeName):
                        e.Value = model.ProfileObjectTypeName;
                        break;

                    case nameof(Model.ProfileItemModel.DisplayName):
                        e.Value = model.DisplayName;
                        break;
                }
            }
        }

        private DevExpress.XtraGrid.Columns.GridColumn AddUnboundColumn(string headerText, string fieldName, DevExpress.Data.UnboundColumnType columnType)
        {
            var column = threeItemGridControl.GridView.Columns.Add();
            column.FieldName = fieldName;
            column.Caption = headerText;
            column.UnboundType = columnType;
            column.Visible = true;
            return column;
        }

        private void RefreshUi()
        {
            threeItemGridControl.SetDataSource(_model.Profiles);
            // Widths are fitted after binding so they match the loaded profile data.
            threeItemGridControl.GridView.BestFitColumns();
        }
    }
}
