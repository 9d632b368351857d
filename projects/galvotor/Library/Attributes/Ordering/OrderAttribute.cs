using System;
using System.Runtime.CompilerServices;

namespace galvotor.Library.Attributes.Ordering
{
    /// <summary>
    ///     Ordering attribute. 
    /// </summary>
    /// <remarks>
    ///     Used in places where we needs a certain order of properties.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class OrderAttribute : Attribute
    {
        /// <summary>
        /// The compiler fills order with the source line of the attribute, so properties sort in
        /// declaration order unless a value is given. Two attributes on the same line get equal
        /// orders.
        /// </summary>
        public OrderAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }

        public int Order { get; set; }
    }
}
