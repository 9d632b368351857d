/*
 * Identifies one source field by a chain of reflected properties plus an arbitrary value, and
 * renders that chain as a dotted path headed by the full name of the type the first property was
 * reflected from.
 */
using System.Collections.Generic;
using System.Reflection;

namespace galvotor.Library.BaseObjects
{
    public class SourceFieldDescription
    {
        #region Private Fields

        private List<PropertyInfo> _PropertyList;
        private object _Value;

        #endregion Private Fields

        #region Public Constructors

        public SourceFieldDescription()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public List<PropertyInfo> PropertyList
        {
            get { return _PropertyList; }
            set { _PropertyList = value; }
        }

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        #endregion Public Properties

        /// <summary>
        /// For properties Address then City, where Address was reflected from Shop.Customer, the
        /// result is "Shop.Customer.Address.City". The type prefix is added only while retVal is
        /// still empty, which is no longer true after the first pass. A null or empty PropertyList
        /// returns null rather than an empty string.
        /// </summary>
        public string GetPropertyPathWithRootType()
        {
            string retVal = null;
            if(PropertyList != null && PropertyList.Count > 0)
            {

                foreach(var pi in PropertyList)
                {
                    if(string.IsNullOrEmpty(retVal))
                    {
                        retVal = pi.ReflectedType.FullName;
                    }
                    retVal = retVal + "." + pi.Name;
                }
            }
            return retVal;
        }
    }
}
