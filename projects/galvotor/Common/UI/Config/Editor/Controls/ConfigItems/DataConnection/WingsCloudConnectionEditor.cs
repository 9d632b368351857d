/*
 * Hosts a PropertyGrid that edits a WingsCloud connection object and converts it to and from a
 * connection string through WingsCloudConnectionStringBuilder. Reading ConnectionString serializes
 * whatever object the grid is editing. Writing it parses the string into a new object and rebinds
 * the grid. Grid edits change _connectionObject in place, so nothing has to be synced before a
 * read.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.ThemeableControls.Enum;
using galvotor.Library.DataProviders.WingsCloud;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
	public class WingsCloudConnectionEditor : ConnectionEditorBase
	{
		#region FIELDS
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		/// <summary>
		/// Starts as a default object, so the grid and the getter have something to work on before
		/// any connection string is assigned.
		/// </summary>
		private WingsCloudConnectionObject _connectionObject = new WingsCloudConnectionObject();
		#endregion

		#region CONSTRUCTORS, DESTRUCTORS
		public WingsCloudConnectionEditor()
		{
			InitializeComponent();
			UpdateLanguage();
			// Runs after InitializeComponent, replacing the designer's selection of the control
			// itself with the connection object.
			propertyGrid1.SelectedObject = _connectionObject;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region PROPERTIES
		public override string ConnectionString
		{
			get { return GetConnectionString(); }
			set { SetConnectionString(value); }
		}
		#endregion

		#region METHODS
		protected override void UpdateLanguage()
		{
			base.UpdateLanguage();
		}

		private string GetConnectionString()
		{
			WingsCloudConnectionStringBuilder connectionStringBuilder = new WingsCloudConnectionStringBuilder();
			connectionStringBuilder.SetConnectionObject(_connectionObject);
			// A fresh builder is used on each read, so the string always reflects the object's
			// current property values.
			return connectionStringBuilder.ConnectionString;
		}

		private void SetConnectionString(string connectionString)
		{
			WingsCloudConnectionStringBuilder connectionStringBuilder = new WingsCloudConnectionStringBuilder();
			connectionStringBuilder.ConnectionString = connectionString;
            _connectionObject = connectionStringBuilder.GetConnectionObject();
			// Without this rebind the grid would keep editing the old object, while later reads
			// would serialize the new one.
			propertyGrid1.SelectedObject = _connectionObject;
		}

		private void InitializeComponent()
		{
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.HelpBackColor = System.Drawing.SystemColors.Info;
			this.propertyGrid1.HelpForeColor = System.Drawing.SystemColors.InfoText;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ButtonShadow;
			this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid1.Name = StringResolver.Lookup(-499765863);
			this.propertyGrid1.SelectedObject = this;
			this.propertyGrid1.Size = new System.Drawing.Size(649, 506);
			this.propertyGrid1.TabIndex = 0;
			// 
			// WingsCloudConnectionEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.propertyGrid1);
			this.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.ForeColor = System.Drawing.Color.Black;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = StringResolver.Lookup(-499765838);
			this.Size = new System.Drawing.Size(649, 506);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
