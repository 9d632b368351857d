/*
 * Holds one property to generate: its name, its type, a type name string and the column ordinal it
 * maps to, each a plain field behind an unchecked get/set property.
 */
namespace galvotor.Library.Compilation.Objects
{
    public class CompilePropertyDefinition
    {
        private string _propertyName;
        private System.Type _propertyType;
        /// <summary>
        /// Defaults to 0, which is also the first column, so an unset ordinal looks the same as
        /// column zero.
        /// </summary>
        private int _ordinal;
        /// <summary>
        /// Never derived from _propertyType here, so callers must set both to keep them in step.
        /// </summary>
        private string _propertyTypeFullName;

        public CompilePropertyDefinition() { }

        public string PropertyName
        {
            get
            {
                return _propertyName;
            }
            set
            {
                _propertyName = value;
            }
        }

        public System.Type PropertyType
        {
            get
            {
                return _propertyType;
            }
            set
            {
                _propertyType = value;
            }
        }

        public int Ordinal
        {
            get
            {
                return _ordinal;
            }
            set
            {
                _ordinal = value;
            }
        }

        public string PropertyTypeFullName
        {
            get
            {
                return _propertyTypeFullName;
            }
            set
            {
                _propertyTypeFullName = value;
            }
        }
    }
}
