using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace galvotor.Library.Orm.CustomFields.CompileClasses
{
    /// <summary>
    /// Class in C# to handle custom attributes.
    /// </summary>
    public class OrmCustomAttributeClass : ICompileClass
    {

        /// <summary>
        /// TypeDescriptor element for the attribute.
        /// </summary>
        public string? TypeDescriptor { get; set; }

        /// <summary>
        /// Type of the attribute to compile.
        /// </summary>
        public Type Type { get; set; } = null!;

        /// <summary>
        /// Parameters that will be used.
        /// </summary>
        public List<OrmCustomAttributeParameterClass> Parameters
        {
            // Created on first read, so the getter never returns null unless null was set.
            get => parameters ?? (parameters = new List<OrmCustomAttributeParameterClass>());
            set => parameters = value;
        }

        private List<OrmCustomAttributeParameterClass>? parameters;
    }
}
