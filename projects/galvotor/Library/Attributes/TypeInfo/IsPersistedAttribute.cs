using System;

namespace galvotor.Library.Attributes.TypeInfo
{
    /// <summary>
    /// Marks a property whose value is stored in the database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IsPersistedAttribute : Attribute
    {
    }
}
