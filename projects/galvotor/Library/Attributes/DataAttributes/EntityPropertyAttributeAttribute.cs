/*
 * Maps the annotated property onto a target property name or onto one or more dotted paths. When
 * no source is given, the compiler fills in the annotated property's name. The constructor parses
 * the target once and stores the result, and IsDirectProperty reports that no path was parsed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
// ReSharper disable UnusedMember.Global

namespace galvotor.Library.Attributes.DataAttributes
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class EntityPropertyAttributeAttribute : Attribute
    {
        private readonly string m_SourceProperty;
        private readonly string m_TargetProperty;
        private readonly List<PropertyWrapper> m_Properties;

        public EntityPropertyAttributeAttribute(string targetProperty,
                                                [CallerMemberName] string sourceProperty = "")
        {
            m_SourceProperty = sourceProperty;
            m_TargetProperty = targetProperty;
            m_Properties = new List<PropertyWrapper>();
            // Commas win over dots: "A.B,C.D" yields two wrappers with segments [A, B] and [C, D],
            // "X,Y" yields two one-segment wrappers, and a plain "Name" yields none.
            if (targetProperty.Contains(","))
            {
                string[] targetProperties = targetProperty.Split(',');
                foreach (string property in targetProperties)
                {
                    m_Properties.Add(new PropertyWrapper(property.Split('.')));
                }
            }
            else if (targetProperty.Contains("."))
            {
                m_Properties.Add(new PropertyWrapper(targetProperty.Split('.')));
            }
        }

        public string SourceProperty => m_SourceProperty;
        public string TargetProperty => m_TargetProperty;
        public List<PropertyWrapper> Properties => m_Properties;
        /// <summary>
        /// True only for a target with neither a comma nor a dot.
        /// </summary>
        public bool IsDirectProperty => m_Properties.Count == 0;
    }
    /// <summary>
    /// Holds the segments of one dotted path in their written order.
    /// </summary>
    public class PropertyWrapper
    {
        private readonly IEnumerable<string> m_Properties;

        public PropertyWrapper(IEnumerable<string> properties)
        {
            m_Properties = properties;
        }

        public IEnumerable<string> Properties => m_Properties;
    }
}
