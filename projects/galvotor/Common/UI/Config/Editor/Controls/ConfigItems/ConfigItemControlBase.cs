/*
 * Base for the rows of the settings editor. Each row is a caption label plus an optional "..."
 * selection button, and each row owns an error provider. Assigning ConfigItemBase subscribes to
 * the item's change events, then fills the control through the virtual UpdateControl, then works
 * out Enabled and Visible from permissions and the settings lock. Subclasses call InitControl with
 * their input control so that validation errors appear beside it. Cleanup detaches the row from
 * its item. The generic subclass adds a typed ConfigItem view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;

using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.ThemeableComponents;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems {
   public class ConfigItemControlBase : ThemeableUserControlBase {
      #region Fields

      /// <summary>
      /// The control that validation errors are attached to. It stays null until a subclass calls
      /// InitControl.
      /// </summary>
      private Control boundControl;
      /// <summary>
      /// May be null. In that case a row whose item uses locking ends up disabled, because the lock
      /// check needs an explicit true.
      /// </summary>
      private ISettingsLockService settingsLockService;

      #region Language

      private ILocalizedString caption;
      #endregion

      #region NotApplyPermissions

      /// <summary>
      /// Chooses between two ways of working out the state in RefreshEnabledState. False compares
      /// this row's PermissionLevel with the item's Permission. True maps the item's Permission
      /// straight to Visible and Enabled.
      /// </summary>
      private bool usePermissionLevelLiterally;
      #endregion

      private IConfigItem configItem;
      /// <summary>
      /// The editor's own level. It must be at least the item's Permission for the row to be
      /// enabled when permissions are not used literally.
      /// </summary>
      private PermissionEnum permissionLevel;

      private bool hasSelectionLogic;

      #endregion

      #region Constructors

      public ConfigItemControlBase() {
         InitializeLayout();
      }


      [DefaultValue(null)]
      public ILocalizedString Caption {
         get { return caption; }
         // Each assignment refreshes the label at once through UpdateLanguage.
         set {
            caption = value;
            UpdateLanguage();
         }
      }

      /// <summary>
      /// The error icon sits 3 pixels to the right of the bound control, vertically centred.
      /// </summary>
      protected virtual void InitControl(Control control, ISettingsLockService settingsLockService) {
         this.boundControl = control;
         this.settingsLockService = settingsLockService;

         errorProvider.SetIconAlignment(this.boundControl, ErrorIconAlignment.MiddleRight);
         errorProvider.SetIconPadding(this.boundControl, 3);
      }

      /// <summary>
      /// Not subscribed here. A caller attaches it to the lock service so that locking or unlocking
      /// re-evaluates the row's enabled state.
      /// </summary>
      public void SettingsLockService_SettingsLockChanged(object sender, EventArgs e) {
         RefreshEnabledState();
      }

      #endregion

      #region Methods

      protected override void UpdateLanguage() {
         base.UpdateLanguage();

         // When called from another thread, only the caption update is moved to the UI thread.
         // base.UpdateLanguage has already run on the calling thread.
         if (InvokeRequired) {
            Invoke(new MethodInvoker(UpdateCaptionText));
            return;
         }

         // With a null caption, the label text is cleared.
         captionLabel.Text = caption?.GetString(SelectedLanguage);
         toolTip.SetToolTip(captionLabel, captionLabel.Text);
      }

      public bool UsePermissionLevelLiterally {
         get { return usePermissionLevelLiterally; }
         set { usePermissionLevelLiterally = value; }
      }

      [DefaultValue(null)]
      public virtual IConfigItem ConfigItemBase {
         get { return configItem; }
         // The order matters: handlers are attached first, then the control is filled, then
         // Enabled is worked out, which reads the item. A null value throws at the first
         // subscription. Each assignment adds handlers to the new item.
         set {
            configItem = value;
            configItem.EnabledChanged += OnConfigItemEnabledChanged;
            configItem.ValueChanged += OnConfigItemValueChanged;
            UpdateControl();
            RefreshEnabledState();
         }
      }

      /// <summary>
      /// Removes the handlers only from the item held now, and disposes the tooltip. It needs a
      /// configItem to have been assigned.
      /// </summary>
      public void Cleanup() {
         configItem.EnabledChanged -= OnConfigItemEnabledChanged;
         configItem.ValueChanged -= OnConfigItemValueChanged;

         toolTip?.Dispose();
      }

      [DefaultValue(PermissionEnum.Hide)]
      public PermissionEnum PermissionLevel {
         get { return permissionLevel; }
         // Needs ConfigItemBase to be set first, because RefreshEnabledState reads configItem.
         set {
            permissionLevel = value;
            RefreshEnabledState();
         }
      }

      private void RefreshEnabledState() {
         if (!UsePermissionLevelLiterally) {
            // An item whose Permission is ReadOnly or lower is always disabled here, whatever the
            // editor's level. This branch never changes Visible.
            Enabled = configItem.Enabled && permissionLevel >= configItem.Permission && configItem.Permission > PermissionEnum.ReadOnly;
         } else {
            // Permission values not listed in the cases leave Visible and Enabled as they were.
            switch (configItem.Permission) {
               case PermissionEnum.Hide:
                  Visible = false;
                  Enabled = false;
                  break;
               case PermissionEnum.ReadOnly:
                  Visible = true;
                  Enabled = false;
                  break;
               case PermissionEnum.Allow:
               case PermissionEnum.PreventNewConfigItems:
                  Visible = true;
                  Enabled = true;
                  break;
            }
         }

         // The lock can only disable a row, never enable one. It is checked after both branches,
         // so it also overrides the literal Allow case.
         if (Enabled && ConfigItemBase.UseLocking) {
            if (settingsLockService?.AreSettingsUnLocked != true) {
               Enabled = false;
            }
         }
      }

      /// <summary>
      /// Overrides call this first, so the caption is set before they fill their own controls.
      /// </summary>
      protected virtual void UpdateControl() {
         this.Caption = configItem.DisplayName;
      }

      protected virtual void SetErrorMessage(string message) {
         // A null message clears the error shown beside the bound control.
         errorProvider.SetError(boundControl, message);
      }

      public virtual void SetValueThroughSelection(object selectedValue) {
         // With no item assigned, the selection is dropped without error.
         if (configItem != null) {
            configItem.SetValueThroughSelection(selectedValue);
         }
      }

      public bool HasSelectionLogic {
         get {
            // Reading the property also brings the button's visibility back in line with the flag.
            if (hasSelectionLogic)
            {
               btnSelection.Visible = true;
            }
            else
            {
               btnSelection.Visible = false;
            }
            return hasSelectionLogic;
         }
         set {
            hasSelectionLogic = value;
            if (hasSelectionLogic)
            {
               btnSelection.Visible = true;
            }
            else
            {
               btnSelection.Visible = false;
            }
         }

      }
      #endregion

      #region Events

      private void OnConfigItemEnabledChanged(object sender, ConfigItemEventArgs e) {
         RefreshEnabledState();
      }

      /// <summary>
      /// Invoke waits for the UI thread, so the control has been rebuilt by the time the raising
      /// thread continues.
      /// </summary>
      private void OnConfigItemValueChanged(object sender, ConfigItemEventArgs e) {
         if (InvokeRequired) {
            Invoke(new MethodInvoker(() => OnConfigItemValueChanged(sender, e)));
            return;
         }

         UpdateControl();
      }

      private void OnValidating(object sender, CancelEventArgs e) {
         if (InvokeRequired) {
            Invoke(new MethodInvoker(() => OnValidating(sender, e)));
            return;
         }

         // The error text is read only when validation fails. It is looked up in the current
         // language.
         ILocalizedString validationError;
         bool isValid = configItem.IsValid(out validationError);

         SetErrorMessage(isValid ? null : validationError.GetString(SelectedLanguage));
      }

      #endregion

      #region IDisposable Implementation

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion

      #region Component Designer generated code

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private Label captionLabel;
      /// <summary>
      /// Protected, so that subclasses' InitializeComponent can wrap their layout in its BeginInit
      /// and EndInit.
      /// </summary>
      protected ThemeableErrorProvider errorProvider;
      public ThemeableButton btnSelection;
      private ToolTip toolTip;
      private Panel selectionPanel;

      #region Windows Form Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeLayout() {
         // The error provider and the tooltip are created with this container, so disposing
         // components releases both.
         this.components = new System.ComponentModel.Container();
         this.captionLabel = new Label();
         this.errorProvider = new ThemeableErrorProvider(this.components);
         this.selectionPanel = new Panel();
         this.btnSelection = new ThemeableButton();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
         this.SuspendLayout();
         // 
         // captionLabel
         // 
         this.captionLabel.AutoSize = true;
         this.captionLabel.Location = new Point(3, 4);
         this.captionLabel.Name = "lblLabel";
         this.captionLabel.Size = new Size(45, 19);
         this.captionLabel.TabIndex = 0;
         this.captionLabel.Text = "Label";
         // 
         // errorProvider
         // 
         this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
         this.errorProvider.ContainerControl = this;
         // 
         // selectionPanel
         // 
         this.selectionPanel.Location = new System.Drawing.Point(432, 4);
         // The anchor keeps the selection button pinned to the bottom-right corner when the row is
         // resized.
         this.selectionPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.selectionPanel.Name = "panel1";
         this.selectionPanel.Size = new System.Drawing.Size(23, 23);
         this.selectionPanel.TabStop = false;
         this.selectionPanel.AutoSize = true;
         // 
         // btnSelection
         // 
         this.btnSelection.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.btnSelection.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(218, 218, 218);
         this.btnSelection.FlatStyle = FlatStyle.Flat;
         this.btnSelection.Font = new System.Drawing.Font("Times New Roman", 10F);
         this.btnSelection.FontStyle = default(FontStyleEnum);
         this.btnSelection.ForeColor = System.Drawing.Color.Black;
         this.btnSelection.Name = "btnSelection";
         this.btnSelection.Size = new System.Drawing.Size(23, 23);
         this.btnSelection.TabIndex = 1;
         this.btnSelection.Text = "...";
         this.btnSelection.UseCompatibleTextRendering = true;
         this.btnSelection.UseMnemonic = false;
         this.btnSelection.UseVisualStyleBackColor = true;
         // 
         // ConfigItemControlBase
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         // Raises Validating when focus leaves the row, which drives OnValidating.
         this.AutoValidate = AutoValidate.EnablePreventFocusChange;
         // The selection button lives inside selectionPanel. Only the panel is added to the row
         // directly.
         this.selectionPanel.Controls.Add(btnSelection);
         this.Controls.Add(this.selectionPanel);
         this.Controls.Add(this.captionLabel);
         this.Font = new System.Drawing.Font("Times New Roman", 10F);
         this.ForeColor = System.Drawing.Color.Black;
         this.Margin = new Padding(0);
         this.Name = "ConfigItemControlBase";
         this.Size = new System.Drawing.Size(458, 34);
         this.Validating += OnValidating;
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      /// <summary>
      /// Target of the Invoke in UpdateLanguage. It repeats that method's UI-thread steps.
      /// </summary>
      private void UpdateCaptionText() {
         captionLabel.Text = caption?.GetString(SelectedLanguage);
         toolTip.SetToolTip(captionLabel, captionLabel.Text);
      }

      #endregion

      #endregion

   }

   /// <summary>
   /// Typed wrapper. The underlying item is still stored and subscribed by the non-generic base.
   /// </summary>
   public class ConfigItemControlBase<T> : ConfigItemControlBase {
      #region Constructors

      public ConfigItemControlBase() {
      }

      #endregion

      #region Methods

      [DefaultValue(null)]
      public IConfigItem<T> ConfigItem {
         // An item that is not an IConfigItem<T> makes this cast throw InvalidCastException.
         get { return (IConfigItem<T>)ConfigItemBase; }
         set { ConfigItemBase = value; }
      }

      #endregion
   }
}
