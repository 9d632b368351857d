// Stand-in for DevExpress (DevExpress.XtraEditors.Filtering: filter columns, menu event, view info), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Filtering
{
    /// <summary>Which comparisons a filter column offers.</summary>
    public enum FilterColumnClauseClass
    {
        Generic,
        String,
        DateTime
    }

    /// <summary>A field offered by the filter control; nested fields are its Children.</summary>
    public abstract class FilterColumn : IBoundProperty
    {
        private readonly List<IBoundProperty> _children = new List<IBoundProperty>();
        private IBoundProperty _parent;

        public virtual List<IBoundProperty> Children => _children;

        public virtual bool HasChildren => Children != null && Children.Count > 0;

        /// <summary>True for a collection field.</summary>
        public virtual bool IsList => false;

        /// <summary>True for a field that is filtered through an aggregate (Count, Exists, ...).</summary>
        public virtual bool IsAggregate => false;

        public virtual IBoundProperty Parent
        {
            get => _parent;
            set => _parent = value;
        }

        public virtual void SetParent(IBoundProperty parent)
        {
            _parent = parent;
        }
    }

    /// <summary>A filter column for a field given by name, caption, type and editor.</summary>
    public class UnboundFilterColumn : FilterColumn
    {
        public UnboundFilterColumn(string fieldName, string columnCaption, Type columnType, RepositoryItem columnEditor, FilterColumnClauseClass clauseClass)
        {
            FieldName = fieldName;
            ColumnCaption = columnCaption;
            ColumnType = columnType;
            ColumnEditor = columnEditor;
            ClauseClass = clauseClass;
        }

        internal string FieldName { get; }
        internal string ColumnCaption { get; }
        internal Type ColumnType { get; }
        internal RepositoryItem ColumnEditor { get; }
        internal FilterColumnClauseClass ClauseClass { get; }
    }

    public class FilterColumnCollection : Collection<FilterColumn>
    {
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>Raised before the filter control's context menu shows.</summary>
    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(DXPopupMenu menu)
        {
            Menu = menu;
        }

        public DXPopupMenu Menu { get; }
    }

    /// <summary>The filter control's menus: the node action menu (its context menu) and the aggregate menu inside it.</summary>
    public class FilterControlViewInfo
    {
        private readonly DXPopupMenu _nodeActionMenu;
        private readonly DXPopupMenu _aggregateColumnMenu;

        internal FilterControlViewInfo(DXPopupMenu nodeActionMenu, DXPopupMenu aggregateColumnMenu)
        {
            _nodeActionMenu = nodeActionMenu;
            _aggregateColumnMenu = aggregateColumnMenu;
        }

        public DXPopupMenu GetNodeActionMenu()
        {
            return _nodeActionMenu;
        }

        public DXPopupMenu GetAggregateColumnMenu()
        {
            return _aggregateColumnMenu;
        }
    }
}
