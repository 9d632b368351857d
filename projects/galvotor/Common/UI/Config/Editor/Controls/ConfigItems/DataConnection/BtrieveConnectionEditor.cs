/*
 * A WinForms control for editing a Btrieve connection in a property grid and exposing it as a
 * connection string. The grid edits the connection object held in a field. Reading
 * ConnectionString serialises that object through a fresh BtrieveConnectionStringBuilder. Writing
 * it parses the string into a new object and rebinds the grid.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Library.DataProviders.Btrieve.Objects;

#endregion

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
   public class BtrieveConnectionEditor : ConnectionEditorBase
   {
      #region Members

      private IContainer components;
      private BtrieveConnectionObject connection = new BtrieveConnectionObject();
      private PropertyGrid propertyGrid1;

      #endregion

      #region Constructors

      public BtrieveConnectionEditor()
      {
         InitializeComponent();
         UpdateLanguage();
         // InitializeComponent creates the grid and binds it to the control itself, so this line
         // must follow it and points the grid at the connection fields instead.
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
         var builder = new BtrieveConnectionStringBuilder();
         builder.SetConnectionObject(connection);
         return builder.ConnectionString;
      }

      private void SetConnectionString(string value)
      {
         var bldr = new BtrieveConnectionStringBuilder();
         bldr.ConnectionString = value;
         connection = bldr.GetConnectionObject();

         // The builder returns a new object, so without rebinding the grid would keep editing the
         // old one, which the getter no longer reads.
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
         // BtrieveConnectionEditor
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
         AutoScaleMode = AutoScaleMode.Font;
         Controls.Add(propertyGrid1);
         Font = new System.Drawing.Font("Segoe UI", 10F);
         ForeColor = System.Drawing.Color.Black;
         Margin = new Padding(3, 4, 3, 4);
         Name = "BtrieveConnectionEditor";
         Size = new System.Drawing.Size(649, 506);
         ResumeLayout(false);

      }

      #endregion
   }
}
