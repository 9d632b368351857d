/*
 * A WinForms control that shows a CashWin connection object in a property grid and converts it to
 * and from a connection string. Grid edits change the object held in a field. The ConnectionString
 * getter serialises that object through a CashWinConnectionStringBuilder. The setter replaces the
 * object with one parsed from the string.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Library.DataProviders.CashWin;

#endregion

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
   public class CashWinConnectionEditor : ConnectionEditorBase
   {
      #region Members

      private IContainer components;
      private CashWinConnectionObject connection = new CashWinConnectionObject();
      private PropertyGrid propertyGrid1;

      #endregion

      #region Constructors

      public CashWinConnectionEditor()
      {
         InitializeComponent();
         UpdateLanguage();
         // This runs after InitializeComponent, which creates the grid and selects the control
         // itself, so the grid ends up showing the connection object.
         propertyGrid1.SelectedObject = connection;
      }

      #endregion

      #region IConnectionEditor Members

      public override string ConnectionString
      {
         get { return GetConnectionString(); }
         set { SetConnectionString(value); }
      }

      protected override void UpdateLanguage()
      {
         base.UpdateLanguage();
      }

      #endregion

      #region Methods

      private string GetConnectionString()
      {
         var builder = new CashWinConnectionStringBuilder();
         builder.SetConnectionObject(connection);
         return builder.ConnectionString;
      }

      private void SetConnectionString(string value)
      {
         var bldr = new CashWinConnectionStringBuilder();
         bldr.ConnectionString = value;
         connection = bldr.GetConnectionObject();

         // The parsed string yields a new object, so the grid is rebound. Without this, edits
         // would go to an object the getter no longer serialises.
         propertyGrid1.SelectedObject = connection;
      }

      #endregion

      #region Other Stuff

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         propertyGrid1 = new PropertyGrid();
         SuspendLayout();
         // 
         // propertyGrid1
         // 
         propertyGrid1.Dock = DockStyle.Fill;
         propertyGrid1.HelpBackColor = System.Drawing.SystemColors.Info;
         propertyGrid1.HelpForeColor = System.Drawing.SystemColors.InfoText;
         propertyGrid1.LineColor = System.Drawing.SystemColors.ButtonShadow;
         propertyGrid1.Location = new System.Drawing.Point(0, 0);
         propertyGrid1.Name = "propertyGrid1";
         propertyGrid1.SelectedObject = this;
         propertyGrid1.Size = new System.Drawing.Size(649, 506);
         propertyGrid1.TabIndex = 0;
         // 
         // CashWinConnectionEditor
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
         AutoScaleMode = AutoScaleMode.Font;
         Controls.Add(propertyGrid1);
         Font = new System.Drawing.Font("Segoe UI", 10F);
         ForeColor = System.Drawing.Color.Black;
         Margin = new Padding(3, 4, 3, 4);
         Name = "CashWinConnectionEditor";
         Size = new System.Drawing.Size(649, 506);
         ResumeLayout(false);

      }

      #endregion
   }
}
