/*
 * A themeable user control built around one multiline text box that holds a filter expression,
 * plus two values carried alongside it: a dynamic LINQ statement and a list of property
 * descriptors. Only the expression lives in the text box; the control stores the other two without
 * reading them. InsertField edits the text box at the caret, so a field name can be spliced into
 * the expression.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using galvotor.Library.BaseObjects;
using galvotor.Library.UI.Style.ThemeableControls;
namespace galvotor.Common.UI.Mapping.Editor
{
    public partial class FilterEditorControl : ThemeableUserControlBase
    {
        private String _DynamicLinqStatement = null;
        private List<PropertyDescriptorString> _PropertyCollectionHolder = null;

        public FilterEditorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the text box directly, so setting it raises the text box's TextChanged
        /// event.
        /// </summary>
        public string Expression
        {
            get
            {
                return this.expressionTextBox.Text;
            }
            set
            {
                this.expressionTextBox.Text = value;
            }
        }
        public string DynamicLinqStatement
        {
            get
            {
                return _DynamicLinqStatement;
            }
            set
            {
                _DynamicLinqStatement = value;
            }
        }
        public List<PropertyDescriptorString> PropertyCollectionHolder
        {
            get
            {
                return _PropertyCollectionHolder;
            }
            set
            {
                _PropertyCollectionHolder = value;
            }
        }

        /// <summary>
        /// Replaces the selection with field, or inserts it at the caret when nothing is selected.
        /// Example: text 'A and B' with 'B' selected (start 6, length 1) and field 'C' gives 'A and
        /// C' with 'C' selected; with no selection the caret lands right after the inserted text.
        /// </summary>
        public void InsertField(String field)
        {
            int selectionStart = this.expressionTextBox.SelectionStart;
            int selectionLength = this.expressionTextBox.SelectionLength;
            StringBuilder builder = new StringBuilder(this.expressionTextBox.Text);
            if (selectionLength > 0)
            {
                builder.Remove(selectionStart, selectionLength);
            }
            builder.Insert(selectionStart, field);
            // Assigning Text resets the selection, which is why start and length are set again
            // from the saved values afterwards.
            this.expressionTextBox.Text = builder.ToString();
            if (selectionLength > 0)
            {
                this.expressionTextBox.SelectionStart = selectionStart;
                this.expressionTextBox.SelectionLength = field.Length;
            }
            else
            {
                this.expressionTextBox.SelectionStart = selectionStart + field.Length;
            }
            // Focus returns to the text box so typing continues at the restored position.
            this.expressionTextBox.Focus();
        }
        /// <summary>
        /// Wired to the text box by the designer and left empty; other listeners attach their own
        /// TextChanged handlers.
        /// </summary>
        private void OnExpressionChanged(object sender, EventArgs e)
        {
        }

    }
}
