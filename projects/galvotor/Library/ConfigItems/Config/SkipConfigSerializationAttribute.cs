/*
 * This marker attribute carries no data and may be placed on fields and properties; it is
 * inherited by overriding members.
 */
using System;

namespace galvotor.Library.ConfigItems.Config
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = true)]
    public class SkipConfigSerializationAttribute : Attribute
    {
        public SkipConfigSerializationAttribute()
        {
        }
    }
}
