/*
 * Builds the editing controls for one configuration group inside a scrolling flow panel, all
 * during construction. When the group has an item container, its children are created recursively:
 * nested groups become captioned boxes and items become factory-made controls, and afterwards only
 * system buttons from the group's config items are appended. Without a container, every config
 * item from the configuration is created in ordinal order and placed under panels named by its
 * group attributes. Each item control gets the configuration's permission level. Cleanup must run
 * before the view is discarded so that item controls stop listening to the lock service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.UI.Config.Editor.Controls.ConfigItems;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.ConfigItems.Config.ConfigItems.Attributes;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.Theme;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls
{
    public class GroupView : ThemeableUserControlBase
    {
        /// <summary>
        /// Controls already handled during one Cleanup pass; the list is emptied at the end of each
        /// Cleanup call, including the nested ones.
        /// </summary>
        private readonly List<Control> loadedControls = new List<Control>();
        private readonly IConfiguration configuration;
        private readonly IGroup group;
        private readonly ISettingsLockService settingsLockService;
        private OrmTypeInfoContainer ormTypeInfoContainer;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent runs first because CreateGroup fills layoutPanel and groupLabel, and
        /// the fields are stored before CreateGroup because it reads all of them.
        /// </summary>
        public GroupView(IConfiguration configuration, IGroup group, OrmTypeInfoContainer ormTypeInfoContainer, ISettingsLockService settingsLockService)
        {
            InitializeComponent();

            this.settingsLockService = settingsLockService;
            this.configuration = configuration;
            this.group = group;
            this.OrmTypeInfoContainer = ormTypeInfoContainer;

            CreateGroup();
        }

        public OrmTypeInfoContainer OrmTypeInfoContainer
        {
            get { return this.ormTypeInfoContainer; }
            set { this.ormTypeInfoContainer = value; }
        }

        /// <summary>
        /// Walks the control tree depth first and handles a control's children before the control
        /// itself. For each item control it removes the handler from the lock service's
        /// SettingsLockChanged event, so the service no longer references the control, and then
        /// lets the control clean up. A null lock service skips only the unsubscription.
        /// </summary>
        private void Cleanup(Control control)
        {
            foreach (Control c in control.Controls)
            {
                if (!this.loadedControls.Contains(c))
                {
                    this.loadedControls.Add(c);

                    Cleanup(c);

                    if (c is ConfigItemControlBase clc)
                    {
                        if (this.settingsLockService != null)
                            this.settingsLockService.SettingsLockChanged -= clc.SettingsLockService_SettingsLockChanged;
                        clc.Cleanup();
                    }
                }
            }

            this.loadedControls.Clear();
        }


        public void Cleanup()
        {
            Cleanup(this);
        }

        /// <summary>
        /// The base theme is applied first; then the caption label takes the theme's heading font
        /// and foreground colour.
        /// </summary>
        protected override void SetTheme(ITheme theme)
        {
            base.SetTheme(theme);
            this.groupLabel.Font = Theme.Heading3;
            this.groupLabel.ForeColor = Theme.ForeColor;
        }

        /// <summary>
        /// Clearing layoutPanel first means the group is built from scratch. The branch on
        /// ConfigItemContainer chooses between building from the group's own children and building
        /// from the configuration's item list.
        /// </summary>
        private void CreateGroup()
        {
            InitLabel(this.groupLabel);

            this.layoutPanel.Controls.Clear();

            if (this.group != null && this.group.ConfigItemContainer != null)
            {
                foreach (var child in this.group.Children)
                {
                    CreateControls(child, this.layoutPanel);
                }

                var configItems = GetConfigItems();
                foreach (var configItem in configItems)
                {
                    // Only items of button type that are also flagged as system buttons pass;
                    // other config items in this branch get no control here.
                    if (configItem.Type == ConfigItemTypeEnum.Button && configItem is IButtonConfigItemBase buttonConfigItem && buttonConfigItem.IsSystemButton)
                    {
                        var control = ConfigItemFactory.Create(configItem, true, OrmTypeInfoContainer, this.settingsLockService);
                            if (control != null)
                            {
                                control.Padding=new Padding(0);
                                control.Margin=new Padding(0);
                                CreateControl(control, configItem);
                            }
                    }
                }
            }
            else
            {
                // Items are taken in the order GetConfigItems gives, and an item for which the
                // factory returns null is skipped.
                var configItems = GetConfigItems();
                foreach (var configItem in configItems)
                {
                    var control = ConfigItemFactory.Create(configItem, true, OrmTypeInfoContainer, this.settingsLockService);
                    if (control != null)
                    {
                        control.Padding=new Padding(0);
                        control.Margin=new Padding(0);
                        CreateControl(control, configItem);
                    }
                }
            }

            AddEmptyLabelIfNeeded();
        }

        /// <summary>
        /// A child that is a group becomes a captioned box, which is added to its parent before its
        /// own children are built, so their parent chain already reaches layoutPanel. Any other
        /// child is cast to IConfigItem, and that cast throws if the child is neither.
        /// </summary>
        private void CreateControls(object obj, Control parent)
        {
            if (obj != null)
            {
                if (typeof(IGroup).IsAssignableFrom(obj.GetType()))
                {
                    var customGroupBoxWithFlowLayout = new CustomGroupBoxWithFlowLayout(((IGroup)obj).Caption.GetString(SelectedLanguage));
                    customGroupBoxWithFlowLayout.Name = ((IGroup)obj).Caption.GetString(SelectedLanguage);
                    customGroupBoxWithFlowLayout.AutoHeight = true;
                    customGroupBoxWithFlowLayout.MinimumSize = new System.Drawing.Size(500, 0);
                    customGroupBoxWithFlowLayout.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    parent.Controls.Add(customGroupBoxWithFlowLayout);

                    foreach (var child in ((IGroup)obj).Children)
                    {
                        CreateControls(child, customGroupBoxWithFlowLayout);
                    }
                }
                else 
                {
                    var create = ConfigItemFactory.Create((IConfigItem)obj, true, OrmTypeInfoContainer, this.settingsLockService);
                    if (create == null)
                    {
                        return;
                    }

                    // create has no parent yet, so Visible reflects only its own state, read after
                    // the permission level is assigned. A visible item makes every box between it
                    // and layoutPanel visible; the walk stops at layoutPanel or at a control
                    // without a parent.
                    create.PermissionLevel = this.configuration.PermissionLevel;
                    if (create.Visible)
                    {
                        var control = parent;
                        while (control != null && control != this.layoutPanel)
                        {
                            control.Visible = true;
                            control = control.Parent;       
                        }
                    }

                    parent.Controls.Add(create);
                }
            }
        }

        /// <summary>
        /// A null group leaves the label with no text.
        /// </summary>
        private void InitLabel(Label control)
        {
            control.Text = this.group?.Caption.GetString(SelectedLanguage);
        }

        private void AddEmptyLabelIfNeeded()
        {
        }

        /// <summary>
        /// Only the first GroupConfigItemAttribute counts, since each pass of the loop returns. A
        /// control of that name anywhere under layoutPanel is reused. Otherwise a bordered panel
        /// labelled with the name is created; if a GroupConfigItem whose property has that name
        /// exists, the panel is placed by resolving that item's own group first. Example: property
        /// P in group Inner, whose group item sits in group Outer with no item named Outer, yields
        /// layoutPanel, then panel Outer, then panel Inner holding P. Later Inner items find Inner
        /// by name.
        /// </summary>
        private Control GetParent(IConfigItem configItem, Control thisControl)
        {
            if (configItem.OriginalProperty != null)
            {
                var groupAttributes = configItem.OriginalProperty.GetCustomAttributes(true).OfType<GroupConfigItemAttribute>();

                foreach (var groupAttribute in groupAttributes)
                {
                    string groupName = groupAttribute.GroupName;

                    var control = this.layoutPanel.Controls.Find(groupName, true);
                    if (control != null && control.Any())
                    {
                        return (CustomFlowLayoutPanel)control[0];
                    }

                    GroupConfigItem groupConfigItem = GetConfigItems().OfType<GroupConfigItem>().Where(x => x.OriginalProperty.Name == groupName).FirstOrDefault();

                    var layoutPanel = new CustomFlowLayoutPanel();
                    layoutPanel.BorderStyle = BorderStyle.FixedSingle;
                    layoutPanel.Controls.Add(new Label() { Text = groupName });
                    layoutPanel.Name = groupName;
                    layoutPanel.AutoHeight = true;

                    if (groupConfigItem == null)
                    {
                        thisControl.Controls.Add(layoutPanel);
                        return layoutPanel;
                    }
                    GetParent(groupConfigItem, thisControl).Controls.Add(layoutPanel);
                    return layoutPanel;
                }
            }
            return thisControl;
        }

        /// <summary>
        /// The permission level is set before the control is added under the panel that GetParent
        /// resolves from the item's group attributes.
        /// </summary>
        private void CreateControl(ConfigItemControlBase control, IConfigItem configItem)
        {
            control.PermissionLevel = this.configuration.PermissionLevel;
            GetParent(configItem, this.layoutPanel).Controls.Add(control);
        }

        private IEnumerable<IConfigItem> GetConfigItems()
        {
            // Items without ConfigItemOrdinal, or without an OriginalProperty, sort last
            // (int.MaxValue). For example, orders 2, none and 1 come out as 1, 2, none.
            return this.configuration.GetConfigItems(this.group).OrderBy(x => x.OriginalProperty?.GetCustomAttributes(true).OfType<ConfigItemOrdinalAttribute>().FirstOrDefault()?.Ordinal ?? int.MaxValue);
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
        /// groupLabel starts hidden; InitLabel and SetTheme change its text and style but not its
        /// visibility. layoutPanel grows with its content inside scrollablePanel, which scrolls
        /// once the view is narrower than 500 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutPanel = new CustomFlowLayoutPanel();
            this.groupLabel = new System.Windows.Forms.Label();
            this.scrollablePanel = new System.Windows.Forms.Panel();
            this.scrollablePanel.SuspendLayout();
            SuspendLayout();
            // 
            // layoutPanel
            // 
            this.layoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.layoutPanel.AutoHeight = true;
            this.layoutPanel.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.layoutPanel.ForeColor = System.Drawing.Color.Black;
            this.layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.layoutPanel.Margin = new Padding(3, 4, 3, 4);
            this.layoutPanel.MinimumSize = new System.Drawing.Size(500, 0);
            this.layoutPanel.Name = "layoutPanel";
            this.layoutPanel.Size = new System.Drawing.Size(647, 0);
            this.layoutPanel.TabIndex = 0;
            // 
            // groupLabel
            // 
            this.groupLabel.AutoSize = true;
            this.groupLabel.Location = new System.Drawing.Point(7, 14);
            this.groupLabel.Name = "groupLabel";
            this.groupLabel.Size = new System.Drawing.Size(96, 19);
            this.groupLabel.TabIndex = 1;
            this.groupLabel.Text = "DummyLabel123";
            this.groupLabel.Visible = false;
            // 
            // scrollablePanel
            // 
            this.scrollablePanel.AutoScroll = true;
            this.scrollablePanel.AutoScrollMinSize = new System.Drawing.Size(500, 0);
            this.scrollablePanel.Controls.Add(this.layoutPanel);
            this.scrollablePanel.Dock = DockStyle.Fill;
            this.scrollablePanel.Location = new System.Drawing.Point(0, 0);
            this.scrollablePanel.Margin = new Padding(0);
            this.scrollablePanel.Name = "scrollablePanel";
            this.scrollablePanel.Size = new System.Drawing.Size(647, 425);
            this.scrollablePanel.TabIndex = 2;
            // 
            // ConfigItemGroup
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupLabel);
            this.Controls.Add(this.scrollablePanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ConfigItemGroup";
            this.Size = new System.Drawing.Size(647, 425);
            this.scrollablePanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private CustomFlowLayoutPanel layoutPanel;
        private System.Windows.Forms.Label groupLabel;
        private System.Windows.Forms.Panel scrollablePanel;
    }
}
