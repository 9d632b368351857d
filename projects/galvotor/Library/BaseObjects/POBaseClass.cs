/*
 * Base class for data objects that raises PropertyChanged and tracks changes, unless
 * IsBeingFilledFromDB is set. UpdateProperty holds the names of changed properties.
 * OriginalProperty holds each property's value from before its first change. Derived setters call
 * OnPropertyChanged with the old value, an equality flag and the new value. Serialization hooks
 * set the flag while an instance is deserialized, so restored values are not recorded as changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace galvotor.Library.BaseObjects
{
    [Serializable]
    public class POBaseClass : INotifyPropertyChanged, IPOBaseClass
    {
        public POBaseClass()
        {
            IsBeingFilledFromDB = false;
        }

        public POBaseClass(bool isBeingFilledFromDB = false)
        {
            IsBeingFilledFromDB = isBeingFilledFromDB;
        }

        /// <summary>
        /// Runs before deserialization starts, so tracking stays off while members are restored.
        /// </summary>
        [OnDeserializing]
        internal void MakeClosedClassForNow(StreamingContext c)
        {
            IsBeingFilledFromDB = true;
        }

        /// <summary>
        /// Runs after deserialization finishes and turns tracking back on for later changes.
        /// </summary>
        [OnDeserialized]
        internal void MakeClosedClassAgain(StreamingContext c)
        {
            IsBeingFilledFromDB = false;
        }

        private bool _IsBeingFilledFromDB;

        public bool IsBeingFilledFromDB
        {
            get { return _IsBeingFilledFromDB; }
            set { _IsBeingFilledFromDB = value; }
        }

        private bool _WasFilledFromDB;

        public bool WasFilledFromDB
        {
            get { return _WasFilledFromDB; }
            set { _WasFilledFromDB = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private List<String> _UpdateProperty = new List<string>();

        public List<string> UpdateProperty
        {
            get
            {
                // Recreated here because the field can be null after a null assignment, so callers
                // of the getter never get null.
                if (_UpdateProperty == null)
                    _UpdateProperty = new List<string>();
                return _UpdateProperty;
            }
            set { _UpdateProperty = value; }
        }

        private List<IDictionaryObject> _OriginalProperty = new List<IDictionaryObject>();

        public List<IDictionaryObject> OriginalProperty
        {
            get
            {
                if (_OriginalProperty == null)
                    _OriginalProperty = new List<IDictionaryObject>();
                return _OriginalProperty;
            }
            set { _OriginalProperty = value; }
        }

        public void ClearUpdatePropertyList()
        {
            // Assigns a new list rather than clearing the old one, so any reference to the old
            // list held elsewhere keeps its contents.
            UpdateProperty = new List<string>();
        }

        /// <summary>
        /// Änderung nach außen melden
        /// </summary>
        /// <param name="name">
        /// Name der Eigenschaft, die sich geändert hat
        /// </param>
        protected void OnPropertyChanged<T>(String name, T originalValue, bool isEqual, T newValue)
        {
            // The handler is copied to a local so a subscriber removed between the check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(name));
            }

            // While loading from the DB, nothing is recorded as an original value or an update.
            if (!this.IsBeingFilledFromDB)
            {
                if (name != null)
                {
                    // Example: Name changes from "a" to "b". There is no entry yet, so ("Name",
                    // "a") is stored. If Name is later set back to "a", the stored value equals
                    // the new value and the entry is removed.
                    IDictionaryObject dicObj = this.OriginalProperty.Find((obj) => { return obj.Key == name; });
                    if (dicObj == null)
                    {
                        // Hinzufügen nur, wenn die Werte nicht gleich sind.
                        // Beim erneuten Zuweisen des gleichen Wertes ist dann auch die originale Eigenscahft wieder weg
                        if (!isEqual)
                            this.OriginalProperty.Add(new DictionaryObject(name, originalValue));
                    }
                    else
                    {
                        if (EqualityComparer<T>.Default.Equals((T)dicObj.Value, newValue))
                        {
                            this.OriginalProperty.Remove(dicObj);
                        }
                    }
                }

                // Runs even when the values were equal or the name is null, so every tracked call
                // marks the name as updated, including one that reverts the value.
                if (!this.UpdateProperty.Contains(name))
                    this.UpdateProperty.Add(name);
            }
        }

        /// <summary>
        /// Die übergebenen Propertyname aus der Update-Liste entfernen 
        /// </summary>
        /// <param name="name">
        /// Eigenschaft, die aus der Update-Liste entfernt werden soll
        /// </param>
        protected void RemoveFromUpdateList(String name)
        {
            // The setter accepts null, so the list is recreated here before it is used.
            if (this.UpdateProperty == null)
                this.UpdateProperty = new List<string>();
            if (this.UpdateProperty.Contains(name))
                this.UpdateProperty.Remove(name);
        }

        /// <summary>
        /// Den Namen der Eigenschaft zur Update-Liste hinzufügen 
        /// </summary>
        /// <param name="name">
        /// Eigenschaft, die zur Update-Liste hinzugefügt werden soll
        /// </param>
        protected void AddToUpdateList(String name)
        {
            if (this.UpdateProperty == null)
                this.UpdateProperty = new List<string>();
            // The Contains check keeps each name in the list at most once.
            if (!this.UpdateProperty.Contains(name))
                this.UpdateProperty.Add(name);
        }
    }
}
