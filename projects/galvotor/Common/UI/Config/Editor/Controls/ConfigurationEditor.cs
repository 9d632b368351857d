/*
 * Hosts a section tree docked on the left and a section view filling the rest, and keeps the two
 * in step. Assigning Configuration re-subscribes to the configuration's item added and removed
 * events and passes the configuration, lock service and OrmTypeInfoContainer on to both children.
 * The tree's SelectionChanged then sets the view's SelectedSection, and the view rebuilds its
 * group views. Item events rebuild the tree while keeping its selection. RootSection narrows the
 * tree to one subtree and hides the tree when that root has no child sections.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.ThemeableControls;
using System;
using System.Linq;
using System.Windows.Forms;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls
{
    public class ConfigurationEditor : ThemeableUserControlBase
    {
        private IConfiguration configuration;
        private OrmTypeInfoContainer ormTypeInfoContainer;
        private ISettingsLockService settingsLockService;
        private System.ComponentModel.IContainer components;

        public ConfigurationEditor()
        {
            InitializeComponent();

            SettingsLockService = SettingsLockService;
        }

        public IConfiguration Configuration
        {
            get { return this.configuration; }
            set { SetConfiguration(value); }
        }

        public OrmTypeInfoContainer OrmTypeInfoContainer
        {
            get { return this.ormTypeInfoContainer; }
            set { this.ormTypeInfoContainer = value; }
        }
        
        public ISettingsLockService SettingsLockService
        {
            get { return this.settingsLockService; }
            set { this.settingsLockService = value; }
        }

        /// <summary>
        /// Unsubscribing must come before the field is replaced, or the handlers would stay
        /// attached to the old configuration. The view's container and lock service are copied here
        /// because the view hands them to every GroupView it builds.
        /// </summary>
        private void SetConfiguration(IConfiguration value)
        {
            UnregisterConfigurationEvents();

            this.configuration = value;

            RegisterConfigurationEvents();

            this.sectionSelector.Configuration = value;
            sectionView.OrmTypeInfoContainer = OrmTypeInfoContainer;
            sectionView.SettingsLockService = this.settingsLockService;
            sectionView.Configuration = value;

            UpdateVisible();
        }

        /// <summary>
        /// Setting narrows the tree to the given section and its descendants, and a null value
        /// shows every root section again; the getter reads the value back from the tree.
        /// </summary>
        public virtual ISection RootSection
        {
            get { return this.sectionSelector.RootSection; }

            set
            {
                this.BeginControlUpdate();

                SetSection(value);

                this.EndControlUpdate();
            }
        }

        /// <summary>
        /// Selects the section that owns the item's group in both the tree and the view; a null
        /// item, group or section clears both selections.
        /// </summary>
        public void SelectConfigItem(IConfigItem configItem)
        {
            this.sectionSelector.SelectedSection = configItem?.Group?.Section;
            this.sectionView.SelectedSection = configItem?.Group?.Section;
        }

        /// <summary>
        /// Marshals to the UI thread, then points the tree at the new root and the view at the same
        /// section before deciding whether the tree stays visible.
        /// </summary>
        private void SetSection(ISection value)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => SetSection(value)));
                return;
            }

            this.sectionSelector.RootSection = value;
            this.sectionView.SelectedSection = value;

            var visible = UpdateVisible();
            this.sectionSelector.Visible = visible;
        }

        /// <summary>
        /// Returns false only when a configuration is set, the tree has a root section and that
        /// root has no child sections, so SetSection hides a tree that would hold that single node.
        /// A null configuration or a null root returns true.
        /// </summary>
        private bool UpdateVisible()
        {
            if (this.configuration == null)
            {
                return true;
            }

            var changed = true;
            var selectedSection = this.sectionSelector.RootSection;
            if (selectedSection != null && !this.configuration.GetChildSections(selectedSection).Any())
            {
                changed = false;
            }

            return changed;
        }

        /// <summary>
        /// Removals use the same handler as additions; it rebuilds the tree regardless of which
        /// event fired.
        /// </summary>
        private void RegisterConfigurationEvents()
        {
            if (this.configuration != null)
            {
                this.configuration.ConfigItemAdded += ConfigurationOnConfigItemAdded;
                this.configuration.ConfigItemRemoved += ConfigurationOnConfigItemAdded;
            }
        }

        private void UnregisterConfigurationEvents()
        {
            if (this.configuration != null)
            {
                this.configuration.ConfigItemAdded -= ConfigurationOnConfigItemAdded;
                this.configuration.ConfigItemRemoved -= ConfigurationOnConfigItemAdded;
            }
        }

        /// <summary>
        /// Reassigning Configuration clears and rebuilds the tree, which then selects its first
        /// node, so the previous selection is captured first and restored afterwards. If that
        /// section no longer exists, the tree ends with no selection.
        /// </summary>
        private void ConfigurationOnConfigItemAdded(object sender, EventArgs e)
        {
            if (this.sectionSelector.InvokeRequired)
            {
                this.sectionSelector.Invoke(new MethodInvoker(() => ConfigurationOnConfigItemAdded(sender, e)));
                return;
            }

            var selectedSection = this.sectionSelector.SelectedSection;
            this.sectionSelector.Configuration = this.configuration;

            this.sectionSelector.SelectedSection = selectedSection;
        }

        /// <summary>
        /// Detaching from the configuration's events keeps the configuration from holding a
        /// reference to this disposed editor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnregisterConfigurationEvents();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking follows reverse z-order: sectionSelector, added last, docks first and takes the
        /// left strip, and sectionView's Fill then takes the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            this.sectionView = new SectionView();
            this.sectionSelector = new SectionSelector();
            SuspendLayout();
            // 
            // sectionView
            // 
            this.sectionView.AutoScroll = true;
            this.sectionView.AutoScrollMargin = new System.Drawing.Size(500, 0);
            this.sectionView.Configuration = null;
            this.sectionView.Dock = DockStyle.Fill;
            this.sectionView.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.sectionView.ForeColor = System.Drawing.Color.Black;
            this.sectionView.Location = new System.Drawing.Point(325, 0);
            this.sectionView.Margin = new Padding(3, 4, 3, 4);
            this.sectionView.Name = "sectionView";
            this.sectionView.OrmTypeInfoContainer = null;
            this.sectionView.SelectedSection = null;
            this.sectionView.SettingsLockService = null;
            this.sectionView.Size = new System.Drawing.Size(669, 575);
            this.sectionView.TabIndex = 4;
            // 
            // sectionSelector
            // 
            this.sectionSelector.Configuration = null;
            this.sectionSelector.Dock = DockStyle.Left;
            this.sectionSelector.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.sectionSelector.ForeColor = System.Drawing.Color.Black;
            this.sectionSelector.Location = new System.Drawing.Point(0, 0);
            this.sectionSelector.Margin = new Padding(3, 4, 3, 4);
            this.sectionSelector.Name = "sectionSelector";
            this.sectionSelector.RootSection = null;
            this.sectionSelector.SelectedSection = null;
            this.sectionSelector.Size = new System.Drawing.Size(325, 575);
            this.sectionSelector.TabIndex = 2;
            this.sectionSelector.SelectionChanged += SectionSelector_SelectionChanged;
            // 
            // ConfigurationEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.sectionView);
            this.Controls.Add(this.sectionSelector);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ConfigurationEditor";
            this.Size = new System.Drawing.Size(994, 575);
            ResumeLayout(false);
        }

        private SectionView sectionView;

        /// <summary>
        /// The lock service is copied on every selection, so the group views the view builds use
        /// the editor's current service and not only the one passed in SetConfiguration.
        /// </summary>
        private void SectionSelector_SelectionChanged(object sender, EventArgs e)
        {
            var selectedSection = this.sectionSelector.SelectedSection;

            this.sectionView.SettingsLockService = this.SettingsLockService;
            this.sectionView.SelectedSection = selectedSection;
        }

        private SectionSelector sectionSelector;
    }
}
