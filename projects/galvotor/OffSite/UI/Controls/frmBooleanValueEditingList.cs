/*
 * A dialog where the user enters a list of values and picks which public property of a given type
 * they refer to. The three-argument constructor builds the control set, fills the combo box with
 * that type's property names through reflection, preselects one, and loads the earlier text. OK
 * and Cancel set DialogResult and close the form. The caller then reads the raw text, the chosen
 * field or the parsed list through the three getters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace galvotor.OffSite.UI.Controls
{
    public class frmBooleanValueEditingList : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox tbListOfItems;
        private Label lblListOfItems;
        private ComboBox cbPossibleQueryFields;
        private Label lblSelectedQueryField;
        private Button buttonCancel;
        private Button buttonOK;

        public frmBooleanValueEditingList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CreateEditList and the text assignment must come after InitializeComponent, which is
        /// where the combo box and text box are created.
        /// </summary>
        public frmBooleanValueEditingList(Type type, string selectedField, string currentText)
        {
            InitializeComponent();

            CreateEditList(type, selectedField);

            tbListOfItems.Text = currentText;
        }

        /// <summary>
        /// The selection falls back in this order: desiredSelection, then "Name", then "Number". If
        /// none of them is a property, nothing is selected. For example, with properties Id and
        /// Name and a desiredSelection of "Code", "Name" is selected.
        /// </summary>
        private void CreateEditList(Type type, string desiredSelection)
        {
            // iterate through all properties of the object ordered by name
            foreach (var p in type.GetProperties().OrderBy(s => s.Name))
            {
                cbPossibleQueryFields.Items.Add(p.Name);
            }

            // check if the field with the name of the desired selection can be found
            if (cbPossibleQueryFields.Items.OfType<string>().Where(s => s == desiredSelection).Any())
            {
                // if yes, select it
                cbPossibleQueryFields.SelectedItem = desiredSelection;
            }
            else if (cbPossibleQueryFields.Items.OfType<string>().Where(s => s == "Name").Any())
            {
                // if no, check if a field with the name "Name" exists and select it if yes
                cbPossibleQueryFields.SelectedItem = "Name";
            }
            else if (cbPossibleQueryFields.Items.OfType<string>().Where(s => s == "Number").Any())
            {
                // if no, check if a number field with the name "Number" exists and select it if yes
                cbPossibleQueryFields.SelectedItem = "Number";
            }
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public string GetItemText()
        {
            return tbListOfItems.Text;
        }

        public string GetSelectedField()
        {
            // Returns null when CreateEditList found none of its three candidate names.
            return (string)cbPossibleQueryFields.SelectedItem;
        }

        public List<string> GetListOfItems()
        {
            // create list holding the strings as elements
            List<string> list = new List<string>();

            if (!string.IsNullOrWhiteSpace(tbListOfItems.Text))
            {
                // split the field text on separators (semicolon, comma, newline and tab) and remove the empty entries
                // iterate through the splitted field text and trim each item of white spaces before and after the item
                foreach (string item in tbListOfItems.Text.Split(new string[] { ";", ",", "\r\n", "\t" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string trimmedItem = item;
                    trimmedItem = trimmedItem?.Trim();

                    // Pieces made only of spaces survive RemoveEmptyEntries, so this check drops
                    // them after trimming.
                    if (!string.IsNullOrWhiteSpace(trimmedItem))
                    {
                        list.Add(trimmedItem);
                    }
                }
            }

            // return the list
            return list;
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so here only base.Dispose does
            // any work.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tbListOfItems = new TextBox();
            lblListOfItems = new Label();
            cbPossibleQueryFields = new ComboBox();
            lblSelectedQueryField = new Label();
            buttonCancel = new Button();
            buttonOK = new Button();

            SuspendLayout();
            // 
            // tbListOfItems
            // 
            tbListOfItems.Location = new Point(161, 13);
            tbListOfItems.Multiline = true;
            tbListOfItems.Name = "tbListOfItems";
            tbListOfItems.Size = new Size(559, 283);
            tbListOfItems.TabIndex = 0;
            // 
            // lblListOfItems
            // 
            lblListOfItems.AutoSize = true;
            lblListOfItems.Location = new Point(13, 13);
            lblListOfItems.Name = "lblListOfItems";
            lblListOfItems.Size = new Size(62, 13);
            lblListOfItems.TabIndex = 1;
            lblListOfItems.Text = "List of items";
            // 
            // cbPossibleQueryFields
            // 
            cbPossibleQueryFields.FormattingEnabled = true;
            cbPossibleQueryFields.Location = new Point(161, 303);
            cbPossibleQueryFields.Name = "cbPossibleQueryFields";
            cbPossibleQueryFields.Size = new Size(559, 21);
            cbPossibleQueryFields.TabIndex = 2;
            // 
            // lblSelectedQueryField
            // 
            lblSelectedQueryField.AutoSize = true;
            lblSelectedQueryField.Location = new Point(13, 303);
            lblSelectedQueryField.Name = "lblSelectedQueryField";
            lblSelectedQueryField.Size = new Size(55, 13);
            lblSelectedQueryField.TabIndex = 3;
            lblSelectedQueryField.Text = "Selected query field";
            // 
            // buttonCancel
            // 
            buttonCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(218, 218, 218);
            buttonCancel.FlatStyle = FlatStyle.Flat;
            buttonCancel.Font = new Font("Segoe UI", 10F);
            buttonCancel.ForeColor = Color.Black;
            buttonCancel.Location = new Point(644, 345);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseCompatibleTextRendering = true;
            buttonCancel.UseMnemonic = false;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += OnCancelClick;
            // 
            // buttonOK
            // 
            buttonOK.FlatAppearance.MouseOverBackColor = Color.FromArgb(218, 218, 218);
            buttonOK.FlatStyle = FlatStyle.Flat;
            buttonOK.Font = new Font("Segoe UI", 10F);
            buttonOK.ForeColor = Color.Black;
            buttonOK.Location = new Point(563, 345);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 5;
            buttonOK.Text = "OK";
            buttonOK.UseCompatibleTextRendering = true;
            buttonOK.UseMnemonic = false;
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += OnOkClick;
            // 
            // frmBooleanValueEditingList
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Controls.Add(lblSelectedQueryField);
            Controls.Add(cbPossibleQueryFields);
            Controls.Add(lblListOfItems);
            Controls.Add(tbListOfItems);
            Name = "EditListForm";
            Text = "EditListForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
