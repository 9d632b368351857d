using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// When applied to either a field or a property will ensure that the field/property be marked as NOT NULL when inserting
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IsManuallyEnteredAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IsManuallyEnteredAttribute() { }
    }
}
