using System;

namespace galvotor.Library.Attributes.TypeInfo
{
    /// <summary>
    /// Marks an interface that does not make its implementing types a table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class NonTableInterfaceAttribute : Attribute
    {
    }
}
