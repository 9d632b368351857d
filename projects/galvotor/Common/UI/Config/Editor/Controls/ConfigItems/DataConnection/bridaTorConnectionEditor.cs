/*
 * Gives a PropertyGrid editor for a bridaTor connection, using the object type nested in
 * bridaTorConnectionStringBuilder. The builder translates both ways. The getter feeds it the
 * edited object and returns its ConnectionString. The setter hands it a string and takes back a
 * newly built object. Because the grid edits _connectionObject directly, what the user types there
 * is exactly what the next read of ConnectionString serializes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.ThemeableControls.Enum;
using galvotor.Library.DataProviders.bridaTor;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
	public class bridaTorConnectionEditor : ConnectionEditorBase
	{
		#region FIELDS
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
        /// <summary>
        /// Default instance bound to the grid at construction, so reading the connection string
        /// before any assignment still yields a result.
        /// </summary>
        private bridaTorConnectionStringBuilder.bridaTorConnectionObject _connectionObject = new bridaTorConnectionStringBuilder.bridaTorConnectionObject();
		#endregion

		#region CONSTRUCTORS, DESTRUCTORS
		public bridaTorConnectionEditor()
		{
			InitializeComponent();
			UpdateLanguage();
			// Must follow InitializeComponent, which points the grid at the control itself.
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
			bridaTorConnectionStringBuilder connectionStringBuilder = new bridaTorConnectionStringBuilder();
			connectionStringBuilder.SetbridaTorConnectionObject(_connectionObject);
			return connectionStringBuilder.ConnectionString;
		}

		private void SetConnectionString(string connectionString)
		{
			bridaTorConnectionStringBuilder connectionStringBuilder = new bridaTorConnectionStringBuilder();
			connectionStringBuilder.ConnectionString = connectionString;
            // The parsed object replaces the field outright, not merging, so earlier grid edits
            // are discarded when a string is assigned.
            _connectionObject = connectionStringBuilder.GetbridaTorConnectionObject();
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
			// bridaTorConnectionEditor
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
