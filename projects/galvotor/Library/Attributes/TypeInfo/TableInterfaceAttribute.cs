using System;

namespace galvotor.Library.Attributes.TypeInfo
{
    /// <summary>
    /// Marks an interface whose implementing types are stored as a table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class TableInterfaceAttribute : Attribute
    {
    }
}
