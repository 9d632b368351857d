/*
 * Pairs an object type descriptor with a property name, and trims the type descriptor on
 * assignment using the IndexOfNth string extension.
 */
using galvotor.Library.Extensions;

namespace galvotor.Library.BaseObjects
{
    public class PropertyDescriptorString
    {
        #region Private Fields

        private string _ObjectTypeDescriptor;
        private string _PropertyNameDescriptor;

        #endregion Private Fields

        #region Public Constructors

        public PropertyDescriptorString()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public string ObjectTypeDescriptor
        {
            get { return _ObjectTypeDescriptor; }
            set 
            {
                // When IndexOfNth(',', 2, 0) gives a position above zero, only the text before
                // that position is kept; otherwise, and for null, the value is stored as given.
                // Reading the property back can therefore return less than was assigned.
                if(value != null && value.IndexOfNth(',',2,0) > 0)
                {
                    _ObjectTypeDescriptor = value.Substring(0, value.IndexOfNth(',', 2,0));
                }
                else
                {
                    _ObjectTypeDescriptor = value;
                }
            }
        }

        public string PropertyNameDescriptor
        {
            get { return _PropertyNameDescriptor; }
            set { _PropertyNameDescriptor = value; }
        }

        #endregion Public Properties
    }
}
