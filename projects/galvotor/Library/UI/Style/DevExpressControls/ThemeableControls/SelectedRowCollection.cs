/*
 * Keeps the selection of a DevExpress GridView as a set of row objects rather than row handles, so
 * a row stays selected even when a filter hides it. Handle-based methods turn a handle into its
 * row object with GetRow and then use the object-based add, remove and lookup. Each change that
 * really alters the set raises the selection-changed handler. Any column filter change clears the
 * whole selection, including the grid's own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// Hilft bei dem GridView einen ganzen Datensatz zu selektieren, auch wenn der Datensatz gar nicht zu sehen ist,
    /// weil zb der Filter die Zeile ausblendet. Gespeichert wird nämlich das Entity-Object und nicht der Rowhandle oder Index
    /// </summary>
    public class SelectedRowCollection : ICollection<object>
    {
        private System.EventHandler selectedRowsChangedHandler;
        private readonly GridView gridView;
        /// <summary>
        /// Only the keys matter: being a key means being selected. Keys are matched by the object's
        /// own Equals and GetHashCode.
        /// </summary>
        private System.Collections.Generic.Dictionary<object, bool> selectedRows = new System.Collections.Generic.Dictionary<object, bool>();
        public SelectedRowCollection(GridView gridView)
        {
            this.gridView = gridView;
            // This fires on every column filter change, not only when the filter hides all rows,
            // so each such change drops the selection.
            gridView.ColumnFilterChanged += this.ClearSelectedRowsWhenWholeGridfilteredAway;
        }

        internal void AddSelectionChanged(System.EventHandler e)
        {
            System.EventHandler selectedRowsChanged = this.selectedRowsChangedHandler;
            System.EventHandler eventHandler;
            // This is a lock-free subscribe. If another thread replaced the delegate between the
            // read and CompareExchange, the loop retries with the newer value so that no
            // subscription is lost.
            do
            {
                eventHandler = selectedRowsChanged;
                System.EventHandler value = (System.EventHandler)System.Delegate.Combine(eventHandler, e);
                selectedRowsChanged = System.Threading.Interlocked.CompareExchange(ref this.selectedRowsChangedHandler, value, eventHandler);
            } while ((object)selectedRowsChanged != eventHandler);
        }
        internal void RemoveSelectionChanged(System.EventHandler e)
        {
            System.EventHandler selectedRowsChanged = this.selectedRowsChangedHandler;
            System.EventHandler eventHandler;
            do
            {
                eventHandler = selectedRowsChanged;
                // Removing a handler that was never added leaves the delegate list unchanged, and
                // the loop still ends after one pass.
                System.EventHandler value = (System.EventHandler)System.Delegate.Remove(eventHandler, e);
                selectedRowsChanged = System.Threading.Interlocked.CompareExchange(ref this.selectedRowsChangedHandler, value, eventHandler);
            } while ((object)selectedRowsChanged != eventHandler);
        }

        public int Count => this.selectedRows.Count;
        public bool IsReadOnly => false;

        /// <summary>
        /// Fügt ein Objekt mit seiner Objectquelle als Selektion hinzu. Objekte sind Referencetyp zb. Orm.Entity.
        /// Ermöglicht mehrere Zeilen einer Source zu selektieren die aber im Filter nicht vorhanden sind.
        /// </summary>
        public void Add(object item)
        {
            // A row that is already selected is ignored and raises no event. A null item passes
            // this check, and Dictionary.Add then throws ArgumentNullException.
            if (!this.IsRowSelected(item))
            {
                this.selectedRows.Add(item, true);
                this.EmitSelectedRowsChanged();
            }
        }

        public void AddRowHandle(int rowHandle)
        {
            // Negative handles are skipped without adding anything.
            if (rowHandle >= 0)
            {
                var row = this.gridView.GetRow(rowHandle);
                this.Add(row);
            }
        }

        private void EmitSelectedRowsChanged()
        {
            this.selectedRowsChangedHandler?.Invoke(this, EventArgs.Empty);
        }

        public bool Remove(object item)
        {
            var result = this.selectedRows.Remove(item);
            if (result)
            {
                this.EmitSelectedRowsChanged();
            }

            return result;
        }

        public bool RemoveRowHandle(int rowHandle)
        {
            // There is no sign check here. A handle for which GetRow returns null gives false.
            var row = this.gridView.GetRow(rowHandle);
            if (row == null) return false;
            return this.Remove(row);
        }

        public bool IsRowHandleSelected(int rowHandle)
        {
            var row = this.gridView.GetRow(rowHandle);
            return this.IsRowSelected(row);
        }

        public bool IsRowSelected(object item)
        {
            // Null is never selected, and this check keeps ContainsKey from throwing.
            if (item == null) return false;
            return this.selectedRows.ContainsKey(item);
        }

        public void Clear()
        {
            // The set is emptied first, then the grid's selection, then the grid is redrawn, and
            // only then are listeners told. This way they see the empty state. The event fires
            // even if nothing was selected.
            this.selectedRows.Clear();
            this.gridView.ClearSelection();
            this.gridView.InvalidateRows();
            this.gridView.LayoutChanged();
            this.EmitSelectedRowsChanged();
        }

        public void SelectAll()
        {
            // RowCount counts only rows that pass the current filter. With 3 of 10 rows shown,
            // only those 3 are added, and hidden rows that were already selected stay selected.
            // Each newly added row raises its own event.
            for (int i = 0; i < this.gridView.RowCount; i++)
            {
                int rowHandle = this.gridView.GetVisibleRowHandle(i);
                // Only data rows are added, so group rows are not passed to AddRowHandle.
                if (this.gridView.IsDataRow(rowHandle))
                {
                    this.AddRowHandle(rowHandle);
                }
            }
        }

        public bool Contains(object item)
        {
            return this.IsRowSelected(item);
        }

        private IEnumerable<object> SelectEnum()
        {
            return this.selectedRows.Keys.AsEnumerable();
        }

        public void CopyTo(object[] array, int arrayIndex)
        {
            // Keys are copied in the dictionary's enumeration order, which is not the grid's row
            // order.
            this.selectedRows.Keys.CopyTo(array, arrayIndex);
        }

        public IEnumerator<object> GetEnumerator()
        {
            return this.SelectEnum().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Wenn Filter das Grid löscht, sollten die Selektierten Zeilen auch gelöscht werden können. sonst gibt es Fehler beim Speichern
        /// wenn unsichtbare Zeilen versucht werden zu löschen
        /// </summary>
        private void ClearSelectedRowsWhenWholeGridfilteredAway(object sender, EventArgs e)
        {
            // Clear also resets the grid's selection and raises the change event.
            this.Clear();
        }
    }
}
