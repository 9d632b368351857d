/*
 * Shows a boolean config item as a single check box. UpdateControl copies the item's value into
 * the box, and chbCheck_Changed writes the user's changes back to the item. A flag stops the
 * handler from writing the value back while the control itself is setting the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems {
   public class CheckBoxControl : ConfigItemControlBase<bool> {

      #region Fields

      /// <summary>
      /// Set only while UpdateControl runs, so the CheckedChanged event raised by that method's own
      /// assignment does not write back into the item.
      /// </summary>
      private bool dontUpdateConfigItem;

      #endregion

      #region Constructors

      public CheckBoxControl(ISettingsLockService settingsLockService) {
         InitializeComponent();
         // Binding chbCheck makes the error icon and error text from validation appear beside the
         // check box rather than beside the whole row.
         InitControl(chbCheck, settingsLockService);
      }

      #endregion

      #region Methods

      protected override void UpdateControl() {
         try {
            dontUpdateConfigItem = true;
            base.UpdateControl();
            chbCheck.Checked = ConfigItem.Value;
         } finally {
            dontUpdateConfigItem = false;
         }
      }

      private void chbCheck_Changed(object sender, EventArgs e) {
         if (!dontUpdateConfigItem) {
            ConfigItem.Value = chbCheck.Checked;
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
      private CheckBox chbCheck;

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this.chbCheck = new CheckBox();
         ((ISupportInitialize)(this.errorProvider)).BeginInit();
         this.SuspendLayout();
         // 
         // chbCheck
         // 
         this.chbCheck.Location = new Point(223, 4);
         this.chbCheck.Margin = new Padding(3, 4, 3, 4);
         this.chbCheck.Name = "chbCheck";
         this.chbCheck.Size = new Size(185, 27);
         this.chbCheck.TabIndex = 1;
         this.chbCheck.UseVisualStyleBackColor = true;
         this.chbCheck.CheckedChanged += new EventHandler(chbCheck_Changed);
         // 
         // CheckBoxControl
         // 
         AutoScaleDimensions = new SizeF(7F, 17F);
         AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add(this.chbCheck);
         this.Name = "CheckBoxControl";
         this.Size = new Size(458, 34);
         this.Controls.SetChildIndex(this.chbCheck, 0);
         ((ISupportInitialize)(this.errorProvider)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
