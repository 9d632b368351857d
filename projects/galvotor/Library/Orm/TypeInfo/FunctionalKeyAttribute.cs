using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Defines a keyNumber for use when a given Orm type is used as a functional key for storing a collection of values in action log.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class FunctionalKeyAttribute : Attribute
    {
        /// <summary>
        /// Only one key number per property, as AllowMultiple is false.
        /// </summary>
        private int _keyNumber;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="keyNumber">Defines the key number.</param>
        public FunctionalKeyAttribute(int keyNumber)
        {
            this.KeyNumber = keyNumber;
        }

        /// <summary>
        /// Defines the key number.
        /// </summary>
        public int KeyNumber
        {
            get { return _keyNumber; }
            set { _keyNumber = value; }
        }
    }
}
