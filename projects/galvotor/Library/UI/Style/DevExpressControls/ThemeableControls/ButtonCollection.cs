/*
 * Reports changes to a list of controls: Add and Insert raise ButtonAdded, Remove raises
 * ButtonRemoved, the indexer setter raises both, and Clear raises only ListChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// The extra buttons of a grid toolbar. Adding, removing and replacing report each button;
    /// clearing reports ListChanged only.
    /// </summary>
    public class ButtonCollection : Collection<Control>
    {
        public event EventHandler<ButtonEventArgs> ButtonAdded;

        public event EventHandler<ButtonEventArgs> ButtonRemoved;

        public event EventHandler ListChanged;

        protected override void InsertItem(int index, Control item)
        {
            base.InsertItem(index, item);
            ButtonAdded?.Invoke(this, new ButtonEventArgs(item));
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal, because afterwards its index no longer finds it.
            var item = this[index];
            base.RemoveItem(index);
            ButtonRemoved?.Invoke(this, new ButtonEventArgs(item));
        }

        protected override void SetItem(int index, Control item)
        {
            var old = this[index];
            base.SetItem(index, item);
            // The events fire after the list has changed, and the old button is reported before
            // the new one.
            ButtonRemoved?.Invoke(this, new ButtonEventArgs(old));
            ButtonAdded?.Invoke(this, new ButtonEventArgs(item));
        }

        protected override void ClearItems()
        {
            // No ButtonRemoved is raised for each button here, so a subscriber that tracks buttons
            // needs ListChanged to drop them all.
            base.ClearItems();
            ListChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
