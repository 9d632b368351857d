using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language;
using galvotor.Library.Reflection;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Common.ServiceLayer.Interfaces;

using ButtonBase = galvotor.Library.ConfigItems.Config.ConfigItems.ButtonBase;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems {
   /// <summary>
   /// Shows the buttons of a ButtonConfigItem&lt;T&gt; as themed buttons in a flow panel,
   /// keyed by the config item's button so clicks and property changes can be routed back.
   /// </summary>
   public class ButtonControl<T> : ConfigItemControlBase<T> {
      #region Fields

      //Only used temporarely to calculate the next left offset
      private int nextLeftOffset = 0;

      protected Dictionary<IButton, ThemeableButton> Buttons;

      #endregion

      #region Constructors

      public ButtonControl(ISettingsLockService settingsLockService) {
         Buttons = new Dictionary<IButton, ThemeableButton>();
         InitializeComponent();

         InitControl(this, settingsLockService);
      }

      #endregion

      #region Methods

      protected override void UpdateControl() {
         base.UpdateControl();
         AddButtons();
      }

      private void AddButtons() {
         // Clears the previous set first, since UpdateControl runs again on every value change and
         // would otherwise add duplicates and duplicate dictionary keys.
         RemoveButtons();

         // Assumes the config item is a ButtonConfigItem<T>; any other item makes the cast
         // yield null and the loop throw.
         foreach (ButtonBase button in ((this.ConfigItem as ButtonConfigItem<T>).Buttons)) {
            AddButton(button);
         }

         //Change the flow direction to right-to-left after adding buttons so that the flow and sizes are calculated correctly
         flpButtons.FlowDirection = FlowDirection.RightToLeft;
      }

      private void AddButton(ButtonBase button) {
         int rightMargin = 43;
         int spaceBetween = 10;
         int topMargin = 3;
         int buttonHeight = 23;

         //Create and setup a new ThemeableButton based on the IButton property collection
         var themeableButton = new ThemeableButton();

         var buttonText = button.Caption.GetString(SelectedLanguage);
         themeableButton.Font = themeableButton.Theme.Heading2;

         //Measure button text to adjust it's size, with a minimum button width of 70
         int buttonWidth;
         using (var graphics = this.CreateGraphics()) {
            var textSize = graphics.MeasureString(buttonText, themeableButton.Font);
            // Width is the measured caption width, never below 70 pixels; a 52-pixel caption gives
            // a 70-pixel button.
            buttonWidth = (int)textSize.Width > 70 ? (int)textSize.Width : 70;
         }

         themeableButton.Text = button.Caption.GetString(SelectedLanguage);
         themeableButton.Width = buttonWidth;
         themeableButton.Height = buttonHeight;
         // The first button is placed from the right edge: with Width 458 and no earlier buttons,
         // 458 - 43 - 1 * 70 - 0 = 345. Later buttons use the stored offset instead.
         themeableButton.Left = nextLeftOffset != 0 ? nextLeftOffset : Width - rightMargin - (Buttons.Count + 1) * buttonWidth - Buttons.Count * spaceBetween;
         themeableButton.Top = topMargin;
         themeableButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         themeableButton.UseVisualStyleBackColor = false;
         themeableButton.FlatStyle = FlatStyle.Flat;
         themeableButton.FlatAppearance.MouseOverBackColor = this.Theme.HeaderButtonHighlight;
         themeableButton.Enabled = button.Enabled;
         themeableButton.Visible = button.Visible;

         Buttons.Add(button, themeableButton);
         flpButtons.Controls.Add(themeableButton);

         // The handler is attached on each add and not detached in RemoveButtons, so rebuilding
         // adds another subscription to the same button.
         button.PropertyChanged += ButtonPropertyChanged;
         themeableButton.Click += ButtonOnClick;
         nextLeftOffset = Left + spaceBetween;
      }

      private void ButtonPropertyChanged(object sender, PropertyChangedEventArgs args) {
         // Finds the themed button for the config button that raised the event; throws if the
         // sender was removed from the dictionary.
         var iButton = Buttons[(ButtonBase)sender];
         // Copies a changed property by name onto the themed button, but only when the themed
         // button has a property of that name and the new value is not null.
         var buttonProperty = iButton.GetType().GetPropertiesPropertyInfo().Where(e => e.Name == args.PropertyName).FirstOrDefault();
         var value = sender.GetType().GetPropertiesPropertyInfo().Where(e => e.Name == args.PropertyName).FirstOrDefault().GetValue(sender);

         if (buttonProperty != null && value != null) {
            try {
               if (buttonProperty != null) buttonProperty.SetValue(iButton, value);
            } catch { // Most probably the value isn't the same type or another exception thrown.
               throw new NotImplementedException();
            }
         }
      }

      private void ButtonOnClick(object sender, EventArgs args) {
         // Maps the clicked themed button back to its config button and forwards the click.
         Buttons.Where(e => e.Value == sender).Select(e => e.Key).FirstOrDefault().Click();
      }

      private void RemoveButtons() {
         foreach (var val in Buttons.Select(e => e.Value)) {
            flpButtons.Controls.Remove(val);
         }
         Buttons.Clear();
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
      private FlowLayoutPanel flpButtons;

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         flpButtons = new FlowLayoutPanel();
         ((ISupportInitialize)(this.errorProvider)).BeginInit();
         this.SuspendLayout();
         // 
         // pnlButtons
         // 
         flpButtons.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         flpButtons.Margin = new Padding(0);
         flpButtons.Name = "pnlButtons";
         flpButtons.Location = new Point(198, 0);
         flpButtons.Size = new Size(212, 34);
         flpButtons.AutoSize = true;
         flpButtons.TabIndex = 1;
         flpButtons.WrapContents = false;
         // 
         // ButtonControl
         // 
         AutoScaleDimensions = new SizeF(7F, 17F);
         AutoScaleMode = AutoScaleMode.Font;
         this.BackColor = Color.Transparent;
         this.Controls.Add(flpButtons);
         this.Name = "TextBoxControl";
         this.Controls.SetChildIndex(flpButtons, 0);
         ((ISupportInitialize)(this.errorProvider)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
