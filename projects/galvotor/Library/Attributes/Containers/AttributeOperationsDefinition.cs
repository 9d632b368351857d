/*
 * Bundles one reflected property with its name, an optional length and the attribute operations to
 * run on it.
 */
using System.Collections.Generic;
using System.Reflection;
using galvotor.Library.Attributes.Interfaces;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable ClassNeverInstantiated.Global

namespace galvotor.Library.Attributes.Containers
{
    public class AttributeOperationsDefinition
    {
        public PropertyInfo         Field       { get; set; }
        public string               FieldName   { get; set; }

        public int? FieldLength
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as an empty list, so operations can be added without a null check.
        /// </summary>
        public List<IAttribute> Operations { get; set; } = new List<IAttribute>();
    }
}
