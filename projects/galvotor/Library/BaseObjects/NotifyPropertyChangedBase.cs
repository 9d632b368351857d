/*
 * Base class that gives derived types INotifyPropertyChanged: a setter calls
 * NotifyPropertyChanged() with no argument, and CallerMemberName fills in the property's name, so
 * inside a Title setter the event carries "Title".
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace galvotor.Library.BaseObjects
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        #region Property change notification

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

}
