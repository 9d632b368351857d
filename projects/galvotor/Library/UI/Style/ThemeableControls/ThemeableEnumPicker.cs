/*
 * Combo box picker for the members of any enum type: setting EnumType rebuilds the list as one
 * Item per member with a localized display name, and SelectedValue selects a member and raises
 * SelectedValueChanged. The combo box is bound with Value as its value member, so a user's pick
 * flows back through ThemeableComboBox_SelectedValueChanged into the SelectedValue setter, which
 * stores it and raises the event. Setting SelectedValue by itself is enough, because it sets
 * EnumType as well.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.Extensions;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class ThemeableEnumPicker : ThemeableUserControlBase
		{
		/// <summary>
		/// Row in the combo box's data source; its properties serve as the ValueMember and
		/// DisplayMember.
		/// </summary>
		public class Item
			{
			public System.Enum Value { get; set; }
			public String DisplayName { get; set; }
			}


		public event EventHandler SelectedValueChanged;

		private Type _enumType;
		private System.Enum _selectedValue;
		private System.ComponentModel.IContainer components = null;
		private ThemeableComboBox themeableComboBox1;

		private void InitializeComponent()
			{
			this.themeableComboBox1 = new ThemeableComboBox();
			this.SuspendLayout();
			// 
			// themeableComboBox1
			// 
			this.themeableComboBox1.BackColor = SystemColors.Window;
			this.themeableComboBox1.Dock = DockStyle.Fill;
			this.themeableComboBox1.DrawMode = DrawMode.OwnerDrawFixed;
			this.themeableComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.themeableComboBox1.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.themeableComboBox1.FontStyle = FontStyleEnum.Normal;
			this.themeableComboBox1.ForeColor = Color.Black;
			this.themeableComboBox1.FormattingEnabled = true;
			this.themeableComboBox1.Location = new Point(0, 0);
			this.themeableComboBox1.Margin = new Padding(0);
			this.themeableComboBox1.Name = "themeableComboBox1";
			this.themeableComboBox1.Size = new System.Drawing.Size(141, 26);
			this.themeableComboBox1.TabIndex = 0;
			this.themeableComboBox1.SelectedValueChanged += ThemeableComboBox_SelectedValueChanged;
			// 
			// ThemeableEnumPicker
			// 
			this.AutoScaleDimensions = new SizeF(7F, 17F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.themeableComboBox1);
			this.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.ForeColor = Color.Black;
			this.Name = "ThemeableEnumPicker";
			this.Size = new System.Drawing.Size(141, 26);
			this.ResumeLayout(false);
			}

		public ThemeableEnumPicker()
			{
			InitializeComponent();
			}
			
		private void FireSelectedValueChanged()
			{
			SelectedValueChanged?.Invoke(this, new EventArgs());
			}

		public Type EnumType
			{
			get
				{
				return this._enumType;
				}
			set
				{
				// The list is rebuilt only when the type changes, so setting the same type again
				// keeps the current selection.
				if (value != this._enumType)
					{
					this._enumType = value;
					RefreshList();
					}
				}
			}

		public System.Enum SelectedValue
			{
			get
				{
				return this._selectedValue;
				}
			set
				{
				if (value != this._selectedValue)
					{
					this._selectedValue = value;
					// Setting a value of another enum type reloads the list first, so the combo
					// box can find the value; a null value clears EnumType. The reload selects the
					// first item through the combo box event, so value is passed on, not the field.
					this.EnumType = this._selectedValue?.GetType();
					this.themeableComboBox1.SelectedValue = value;
					FireSelectedValueChanged();
					}
				}
			}
		private void RefreshList()
			{
			// The member names are set before DataSource, so the new list binds to them at once.
			this.themeableComboBox1.ValueMember = ReflectionHelper.PropertyNameFromLambdaExpr<Item, System.Enum>(x => x.Value);
			this.themeableComboBox1.DisplayMember = ReflectionHelper.PropertyNameFromLambdaExpr<Item, String>(x => x.DisplayName);
			this.themeableComboBox1.DataSource =
				System.Enum.GetValues(this._enumType)
				.OfType<System.Enum>()
				.Select(e => new Item() { Value = e, DisplayName = e.GetDisplayName().GetString(SelectedLanguage) })
				.ToList();
			}

		private void ThemeableComboBox_SelectedValueChanged(object sender, EventArgs e)
			{
			this.SelectedValue = (System.Enum) this.themeableComboBox1.SelectedValue;
			}

		protected override void Dispose(bool disposing)
			{
			if (disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}
		}
	}
