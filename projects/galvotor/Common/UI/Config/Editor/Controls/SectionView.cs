/*
 * Shows the groups of the selected section as a stack of GroupView controls. Configuration and the
 * lock service are only stored and take effect the next time SelectedSection is set. Each such
 * assignment, even of the same section, replaces every current group view with a new one for each
 * group the configuration returns for the section. OrmTypeInfoContainer is also pushed to the
 * existing views.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls
{
    public class SectionView : ThemeableUserControlBase
    {
        private IConfiguration configuration;
        private ISection selectedSection;
        private OrmTypeInfoContainer ormTypeInfoContainer;
        private ISettingsLockService settingsLockService;
        private System.ComponentModel.IContainer components;

        public SectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Existing views get the new container as a property only; the controls they built in
        /// their constructors keep the previous one until the next rebuild.
        /// </summary>
        public OrmTypeInfoContainer OrmTypeInfoContainer
        {
            get { return ormTypeInfoContainer; }
            set
            {
                ormTypeInfoContainer = value;
                foreach (Control control in Controls)
                {
                    if (control is GroupView)
                    {
                        ((GroupView) control).OrmTypeInfoContainer = OrmTypeInfoContainer;
                    }
                }
            }
        }

        public ISettingsLockService SettingsLockService
        {
            get { return this.settingsLockService; }
            set { this.settingsLockService = value; }
        }

        public IConfiguration Configuration
        {
            get { return this.configuration; }
            set { this.configuration = value; }
        }

        /// <summary>
        /// The field is stored before the rebuild because CreateGroupViews reads it, on the UI
        /// thread through Invoke when needed.
        /// </summary>
        public ISection SelectedSection
        {
            get { return this.selectedSection; }
            set
            {
                this.selectedSection = value;

                this.BeginControlUpdate();
                CreateGroupViews();
                this.EndControlUpdate();
            }
        }

        /// <summary>
        /// Marshals to the UI thread, because it removes and creates controls.
        /// </summary>
        private void CreateGroupViews()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => CreateGroupViews()));
                return;
            }

            // Old group views are cleaned before Clear so their item controls stop listening to
            // the lock service, and disposed after it, since Clear alone does not dispose them.
            var oldGroupViews = new List<GroupView>();
            foreach (Control control in Controls)
            {
                if (control is GroupView configItemGroup)
                {
                    configItemGroup.Cleanup();
                    oldGroupViews.Add(configItemGroup);
                }
            }

            Controls.Clear();
            oldGroupViews.ForEach(groupView => groupView.Dispose());

            // With no section or no configuration, the view is left empty once the old views are
            // removed.
            if (this.selectedSection == null || this.Configuration == null)
            {
                return;
            }
            // Each group yields one GroupView, built with the view's current configuration,
            // container and lock service.
            var groups = this.configuration.GetGroups(this.selectedSection);

            foreach (var g in groups)
            {
                AddGroupView(new GroupView(this.configuration, g, OrmTypeInfoContainer, this.settingsLockService));
            }
        }

        private void AddGroupView(GroupView groupView)
        {
            // BringToFront puts the newest view first in the z-order, which docks last, so the
            // Top-docked views stand one below the other in the order the groups were added.
            groupView.Dock = DockStyle.Top;
            Controls.Add(groupView);
            groupView.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScroll lets the stack of Top-docked views scroll when it is taller than the view.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // SectionView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BorderStyle = BorderStyle.None;
            Name = "SectionView";
            Size = new System.Drawing.Size(644, 520);
            ResumeLayout(false);
        }
    }
}
