/*
 * Event argument with one text value, used by ManageProgress for ItemStarted, ItemEnded and
 * CurrentAction.
 */
using System;

namespace galvotor.Library.BaseObjects
{
    public class StringEventArgs : EventArgs
    {
        private string _Text;

        public StringEventArgs()
        {
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }

}
