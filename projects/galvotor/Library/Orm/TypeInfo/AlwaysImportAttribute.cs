using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// When applied to either a field or a property will ensure that the field/property be marked as always import.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AlwaysImportAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlwaysImportAttribute() { }
    }
}
