/*
 * Shows the contents of an IStorage in a grid. The storage constructor fills the combo box with
 * the storage's table names. Choosing one calls ReadTable with that name and the arguments 1000
 * and 0, then loads the result into a DataTable bound to the grid. button1 has DialogResult
 * Cancel, so clicking it closes the form when it is shown as a dialog.
 */
using galvotor.Storage;

namespace galvotor.OffSite.UI.Popup {
	public class StorageViewerForm : System.Windows.Forms.Form {
		public StorageViewerForm() {
			this.InitializeComponent();
		}

		/// <summary>
		/// Chains to this() so that cmbTable exists before LoadTables fills it.
		/// </summary>
		public StorageViewerForm(IStorage storage) : this() {
			this.storage = storage;
			this.LoadTables();
		}

		private void LoadTables() {
			// Clearing first keeps names from being listed twice if the list is loaded again.
			this.cmbTable.Items.Clear();
			foreach (string value in this.storage.GetTables()) {
				this.cmbTable.Items.Add(value);
			}
		}

		private void cmbTable_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.LoadSelectedTable();
		}

		private void LoadSelectedTable() {
			string tableName = (string)this.cmbTable.SelectedItem;
			using (System.Data.IDataReader dataReader = this.storage.ReadTable(tableName, 1000, 0)) {
				using (var dataTable = new System.Data.DataTable()) {
					// DataTable.Load reads every row from the reader, so the reader can be
					// disposed once this returns.
					dataTable.Load(dataReader);
					this.dataGridView1.DataSource = dataTable;
				}
			}
		}

		private void InitializeComponent() {
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.button1 = new System.Windows.Forms.Button();
			this.cmbTable = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			base.SuspendLayout();
			this.dataGridView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Location = new System.Drawing.Point(12, 39);
			this.dataGridView1.Name = StringTable.cc(-524051073);
			this.dataGridView1.Size = new System.Drawing.Size(705, 409);
			this.dataGridView1.TabIndex = 0;
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(642, 454);
			this.button1.Name = StringTable.cc(-524053788);
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = StringTable.cc(-524054462);
			this.button1.UseVisualStyleBackColor = true;
			this.cmbTable.FormattingEnabled = true;
			this.cmbTable.Location = new System.Drawing.Point(12, 12);
			this.cmbTable.Name = StringTable.cc(-524053774);
			this.cmbTable.Size = new System.Drawing.Size(127, 21);
			this.cmbTable.TabIndex = 2;
			this.cmbTable.SelectedIndexChanged += new System.EventHandler(this.cmbTable_SelectedIndexChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			base.ClientSize = new System.Drawing.Size(729, 486);
			base.Controls.Add(this.cmbTable);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.dataGridView1);
			base.Name = StringTable.cc(-524053885);
			this.Text = StringTable.cc(-524053885);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			base.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IStorage storage;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.DataGridView dataGridView1;

		private System.Windows.Forms.Button button1;

		private System.Windows.Forms.ComboBox cmbTable;
	}
}
