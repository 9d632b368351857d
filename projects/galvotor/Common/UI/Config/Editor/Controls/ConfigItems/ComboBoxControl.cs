/*
 * Shows a list-type config item as a drop-down. The items come either from the item's own
 * localized list or from every member of the enum T. UpdateControl rebuilds the list and selects
 * the current value, and the selection handler writes the user's choice back as T. A flag stops
 * that write-back while the control fills itself. Mouse-wheel scrolling over a closed drop-down is
 * swallowed so that it cannot change the value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems {
   public class ComboBoxControl<T> : ConfigItemControlBase<T> {

      #region Fields

      private bool dontUpdateConfigItem;

      #endregion

      #region Constructors

      public ComboBoxControl(ISettingsLockService settingsLockService) {
         InitializeComponent();
         InitControl(cmbCombo, settingsLockService);
         cmbCombo.MouseWheel += cmb_MouseWheel;
      }

      /// <summary>
      /// WinForms hands ComboBox wheel events as HandledMouseEventArgs. Marking them handled while
      /// the list is closed stops a page scroll from silently changing the selection. When the list
      /// is open, the wheel still scrolls it.
      /// </summary>
      void cmb_MouseWheel(object sender, MouseEventArgs e) {
         if (sender != null && sender is ComboBox && !((ComboBox)sender).DroppedDown) {
            ((HandledMouseEventArgs)e).Handled = true;
         }
      }

      #endregion

      #region Methods

      public override IConfigItem ConfigItemBase {
         get {
            return base.ConfigItemBase;
         }
         set {
            // The check runs before base.ConfigItemBase is assigned, so a rejected item gets no
            // event handlers and never reaches UpdateControl.
            if (!(value is IConfigItemList)) {
               throw new ArgumentException("Must be a ConfigItemList", typeof(IConfigItemList).FullName);
            }
            base.ConfigItemBase = value;
         }
      }

      protected override void UpdateControl() {
         try {
            // Setting DataSource and SelectedValue below both raise SelectedValueChanged, and this
            // flag keeps those changes from being written back to the item.
            dontUpdateConfigItem = true;
            base.UpdateControl();

            cmbCombo.DisplayMember = ReflectionHelper.GetPropertyNameFromExpression<ListItem>(x => x.Label);
            cmbCombo.ValueMember = ReflectionHelper.GetPropertyNameFromExpression<ListItem>(x => x.Value);

            var collection = new List<ListItem>();

            // The enum is used only when the item supplies no list. If the list is null and T is
            // not an enum, the combo is bound to an empty collection.
            if (((IConfigItemList)ConfigItem).ListItems == null) {
               if (typeof(T).IsEnum) {
                  foreach (var enumValue in Enum.GetValues(typeof(T))) {
                     string label = LanguageManager.GetTranslatedItem(enumValue.GetType().GetMember(enumValue.ToString()).FirstOrDefault(), SelectedLanguage);
                     if (!string.IsNullOrWhiteSpace(label)) {
                        // A translated label keeps its text and gets the number appended. For
                        // example, a translation "Fast" for the value 2 becomes "Fast (Int=2)".
                        label += string.Format(" (Int={0})", (int)enumValue);
                     } else {
                        // With no translation, the label is built from the enum name. A
                        // whitespace-only translation keeps its whitespace in front of that name.
                        label += string.Format("{0} (Int={1})", enumValue, (int)enumValue);
                     }

                     collection.Add(new ListItem(label, enumValue));
                  }
               }
            } else {
               foreach (ILocalizedListItem item in ((IConfigItemList)ConfigItem).ListItems) {
                  collection.Add(new ListItem(item.Label.GetString("[No Translation]"), item.Value));
               }
            }

            cmbCombo.DataSource = collection;
            // The selection is matched against each ListItem's Value through the ValueMember set
            // above.
            cmbCombo.SelectedValue = ConfigItem.Value;
         } finally {
            dontUpdateConfigItem = false;
         }
      }

      private void cmbCombo_SelectedValueChanged(object sender, EventArgs e) {
         if (!dontUpdateConfigItem) {
            // The selected value is cast directly to T, so list values must be stored as T.
            ConfigItem.Value = (T)cmbCombo.SelectedValue;
         }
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
      private IContainer components = null;
      private ComboBox cmbCombo;

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this.cmbCombo = new ComboBox();
         ((ISupportInitialize)(this.errorProvider)).BeginInit();
         this.SuspendLayout();
         // 
         // cmbCombo
         // 
         this.cmbCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.cmbCombo.FormattingEnabled = true;
         this.cmbCombo.Location = new System.Drawing.Point(223, 4);
         this.cmbCombo.Margin = new Padding(3, 4, 3, 4);
         this.cmbCombo.Name = "cmbCombo";
         this.cmbCombo.Size = new System.Drawing.Size(185, 25);
         this.cmbCombo.TabIndex = 1;
         this.cmbCombo.SelectedValueChanged += new EventHandler(cmbCombo_SelectedValueChanged);
         // 
         // ComboBoxControl
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
         AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add(this.cmbCombo);
         this.Name = "ComboBoxControl";
         this.Controls.SetChildIndex(this.cmbCombo, 0);
         ((ISupportInitialize)(this.errorProvider)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
