/*
 * Edits a DB2 connection through a PropertyGrid that shows a DB2ConnectionObject, converting
 * between that object and a connection string on demand. Reading ConnectionString builds a fresh
 * string from the object's current values, so grid edits show up without any extra sync step.
 * Writing it parses the string into a new object and puts that object into the grid.
 */
using galvotor.Library.DataProviders.DB2.Objects;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    /// <summary>
    /// A DB2 connection editor
    /// </summary>
    public class DB2ConnectionEditor : ConnectionEditorBase
    {
        private IContainer components;
        private PropertyGrid pgConnection;
        private DB2ConnectionObject connectionObject = new DB2ConnectionObject();

        /// <summary>
        /// Constructor
        /// </summary>
        public DB2ConnectionEditor()
        {
            this.InitializeComponent();
            this.UpdateLanguage();
            // Needed because the designer code points the grid at this control itself; this line
            // switches the grid to the connection object.
            this.pgConnection.SelectedObject = this.connectionObject;
        }

        /// <summary>
        /// Connection string
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return this.GetConnectionString(); 
            }
            set 
            {
                this.SetConnectionString(value);
            }
        }

        /// <summary>
        /// Update language
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
        }

        private string GetConnectionString()
        {
            // Perform and return result:
            var builder = new DB2ConnectionStringBuilder();
            builder.SetDB2ConnectionObject(this.connectionObject);
            return builder.ConnectionString;
        }

        private void SetConnectionString(string value)
        {
            // Replace cached object:
            var builder = new DB2ConnectionStringBuilder();
            builder.ConnectionString = value;
            // The parsed object replaces the held one rather than updating it, so the grid must be
            // pointed at the new instance or it would keep editing the discarded one.
            this.connectionObject = builder.GetDB2ConnectionObject();
            this.pgConnection.SelectedObject = this.connectionObject;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pgConnection = new PropertyGrid();
            this.SuspendLayout();
            // 
            // pgConnection
            // 
            this.pgConnection.Dock = DockStyle.Fill;
            this.pgConnection.HelpBackColor = SystemColors.Info;
            this.pgConnection.HelpForeColor = SystemColors.InfoText;
            this.pgConnection.LineColor = SystemColors.ButtonShadow;
            this.pgConnection.Location = new Point(0, 0);
            this.pgConnection.Name = "pgConnection";
            this.pgConnection.SelectedObject = this;
            this.pgConnection.Size = new Size(649, 506);
            this.pgConnection.TabIndex = 0;
            // 
            // DB2ConnectionEditor
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pgConnection);
            this.Font = new Font("Segoe UI", 10F);
            this.ForeColor = Color.Black;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "DB2ConnectionEditor";
            this.Size = new Size(649, 506);
            this.ResumeLayout(false);
        }
    }
}
