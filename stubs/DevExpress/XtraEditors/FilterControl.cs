// Stand-in for DevExpress (DevExpress.XtraEditors.FilterControl: the filter text edited in a TextBox beside a field list), written from the project's callers.
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils.Frames;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Filtering;

namespace DevExpress.XtraEditors
{
    public enum FilterControlAllowAggregateEditing
    {
        No,
        Aggregate,
        AggregateWithCondition
    }

    public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs e);

    public class FilterChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Edits a filter over the fields of SourceControl (a Type, or an object whose type is used) as text in the
    /// filter language of CriteriaOperator.Parse. A click on a field of the list inserts it at the caret; the
    /// context menu clears the text and, unless AllowAggregateEditing is No, inserts aggregates over collection fields.
    /// </summary>
    public class FilterControl : UserControl
    {
        private static readonly Aggregate[] Aggregates = { Aggregate.Exists, Aggregate.Count, Aggregate.Sum, Aggregate.Avg, Aggregate.Min, Aggregate.Max, Aggregate.Single };

        private readonly ListBox _fields;
        private readonly TextBox _text;
        private readonly Label _status;
        private readonly DXPopupMenu _nodeActionMenu;
        private readonly DXPopupMenu _aggregateMenu;
        private object _sourceControl;

        /// <summary>
        /// This stub edits the filter as free text in a TextBox, with parse errors shown in the
        /// status label, while the DevExpress control edits it as a tree of condition nodes.
        /// </summary>
        public FilterControl()
        {
            _fields = new ListBox { Dock = DockStyle.Left, Width = 180, IntegralHeight = false };
            _text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
            _status = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 20, ForeColor = Color.DarkRed };
            Controls.Add(_text);
            Controls.Add(_fields);
            Controls.Add(_status);

            _nodeActionMenu = new DXPopupMenu();
            _nodeActionMenu.Items.Add(new DXMenuItem("Clear", (s, e) => _text.Clear()));
            _aggregateMenu = new DXPopupMenu("Aggregate");
            foreach (var aggregate in Aggregates)
            {
                var text = aggregate == Aggregate.Exists || aggregate == Aggregate.Count ? "[]." + aggregate + "()" : "[]." + aggregate + "([])";
                _aggregateMenu.Items.Add(new DXMenuItem(aggregate.ToString(), (s, e) => _text.SelectedText = text));
            }

            _nodeActionMenu.Items.Add(_aggregateMenu);
            FilterViewInfo = new FilterControlViewInfo(_nodeActionMenu, _aggregateMenu);

            _fields.MouseClick += FieldsMouseClick;
            _text.TextChanged += TextChangedHandler;
            _text.Click += (s, e) => OnClick(e);
            _text.MouseUp += TextMouseUp;
            // The text box's own menu gives way to the node action menu.
            _text.ContextMenuStrip = new ContextMenuStrip();
            _text.ContextMenuStrip.Opening += (s, e) => e.Cancel = true;
        }

        public event LabelInfoItemClickEvent ItemClick;
        public event FilterChangedEventHandler FilterChanged;
        public event Filtering.PopupMenuShowingEventHandler PopupMenuShowing;

        public FilterControlAllowAggregateEditing AllowAggregateEditing { get; set; }

        public FilterControlViewInfo FilterViewInfo { get; }

        /// <summary>The object or Type whose fields are filtered.</summary>
        public object SourceControl
        {
            get => _sourceControl;
            set
            {
                _sourceControl = value;
                _fields.Items.Clear();
                var type = SourceType;
                if (type == null) return;
                // The list holds only the public, non-indexed instance properties of the source
                // type, found by reflection, with no nested fields; DevExpress takes the columns
                // of a bound grid when the source is a grid control.
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
                    _fields.Items.Add(property.Name);
            }
        }

        /// <summary>The filter as text.</summary>
        public string FilterString
        {
            get => _text.Text;
            set => _text.Text = value ?? string.Empty;
        }

        /// <summary>
        /// The filter as a tree (null when empty), with the types of its fields looked up on the source type (the
        /// fields inside an aggregate on the collection's item type). Throws FormatException for text it cannot read.
        /// </summary>
        public CriteriaOperator FilterCriteria
        {
            get
            {
                // Each read parses the current text again, so unreadable text throws here; the
                // DevExpress control returns the criteria of its node tree.
                var criteria = CriteriaOperator.Parse(FilterString);
                ResolveTypes(criteria, SourceType);
                return criteria;
            }
        }

        private Type SourceType => _sourceControl as Type ?? _sourceControl?.GetType();

        private void FieldsMouseClick(object sender, MouseEventArgs e)
        {
            var index = _fields.IndexFromPoint(e.Location);
            if (index < 0) return;
            var field = (string)_fields.Items[index];
            _text.SelectedText = "[" + field + "]";
            ItemClick?.Invoke(this, new LabelInfoItemClickEventArgs());
        }

        private void TextChangedHandler(object sender, EventArgs e)
        {
            try
            {
                CriteriaOperator.Parse(_text.Text);
                _status.Text = string.Empty;
            }
            catch (FormatException ex)
            {
                _status.Text = ex.Message;
                return;
            }

            FilterChanged?.Invoke(this, new FilterChangedEventArgs());
        }

        private void TextMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var hasAggregates = _nodeActionMenu.Items.Contains(_aggregateMenu);
            // In this stub AllowAggregateEditing only adds or removes the Aggregate submenu before
            // each popup, so aggregates typed by hand are still accepted.
            if (AllowAggregateEditing == FilterControlAllowAggregateEditing.No && hasAggregates) _nodeActionMenu.Items.Remove(_aggregateMenu);
            else if (AllowAggregateEditing != FilterControlAllowAggregateEditing.No && !hasAggregates) _nodeActionMenu.Items.Add(_aggregateMenu);

            PopupMenuShowing?.Invoke(this, new Filtering.PopupMenuShowingEventArgs(_nodeActionMenu));
            _nodeActionMenu.ShowPopup(_text, e.Location);
        }

        private static void ResolveTypes(CriteriaOperator criteria, Type type)
        {
            switch (criteria)
            {
                case OperandProperty property:
                    property.PropertyType = PropertyTypeOf(type, property.PropertyName);
                    break;
                case AggregateOperand aggregate:
                    ResolveTypes(aggregate.CollectionProperty, type);
                    var itemType = ItemTypeOf(aggregate.CollectionProperty?.PropertyType);
                    ResolveTypes(aggregate.Condition, itemType);
                    ResolveTypes(aggregate.AggregatedExpression, itemType);
                    break;
                case BinaryOperator binary:
                    ResolveTypes(binary.LeftOperand, type);
                    ResolveTypes(binary.RightOperand, type);
                    break;
                case UnaryOperator unary:
                    ResolveTypes(unary.Operand, type);
                    break;
                case BetweenOperator between:
                    ResolveTypes(between.TestExpression, type);
                    ResolveTypes(between.BeginExpression, type);
                    ResolveTypes(between.EndExpression, type);
                    break;
                case GroupOperator group:
                    foreach (var operand in group.Operands) ResolveTypes(operand, type);
                    break;
                case FunctionOperator function:
                    foreach (var operand in function.Operands) ResolveTypes(operand, type);
                    break;
            }
        }

        private static Type PropertyTypeOf(Type type, string path)
        {
            foreach (var name in (path ?? string.Empty).Split('.'))
            {
                var property = type?.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                type = property?.PropertyType;
            }

            return type;
        }

        private static Type ItemTypeOf(Type collectionType)
        {
            if (collectionType == null || collectionType == typeof(string)) return null;
            if (collectionType.IsArray) return collectionType.GetElementType();
            var enumerable = collectionType.GetInterfaces().Concat(new[] { collectionType })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            if (enumerable != null) return enumerable.GetGenericArguments()[0];
            return typeof(IEnumerable).IsAssignableFrom(collectionType) ? typeof(object) : collectionType;
        }
    }
}
