using System;
using System.Runtime.CompilerServices;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.Generics;

namespace galvotor.Library.Attributes.Support
{
    /// <summary>
    ///     Definition of field length.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class FieldLengthAttribute : BaseSupportAttribute
    {
        /// <summary>
        /// Order defaults to the caller's line number, so field order follows the order of
        /// attributes in the source file.
        /// </summary>
        public FieldLengthAttribute(int value, [CallerLineNumber] int order = 0)
        {
            Value = value;
            Order = order;
        }

        public int Value { get; set; }
    }

    /// <summary>
    ///     Field name. Mainly used for exports: flat file, csv, excel etc.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class FieldNameAttribute : BaseSupportAttribute
    {
        /// <summary>
        /// The value is used as the column or field name in exports.
        /// </summary>
        public FieldNameAttribute(string value, [CallerLineNumber] int order = 0)
        {
            Value = value;
            Order = order;
        }

        public string Value { get; set; }
    }

    /// <summary>
    ///     Indicates if field should be exported or not.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class IsNotExportedAttribute : BaseSupportAttribute
    {
        /// <summary>
        /// A marker attribute; only its presence counts, and order is the caller's line like the
        /// other support attributes.
        /// </summary>
        public IsNotExportedAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }
    }
}
