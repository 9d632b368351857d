/*
 * Attribute holding a primary key column order, fixed once constructed because the property has no
 * setter.
 */
using System;

namespace galvotor.Library.Orm.TypeInfo
{
    public class PrimaryKeyAttribute : Attribute
    {
        int _ColumnOrder;

        /// <summary>
        /// A single-column key, column order 0.
        /// </summary>
        public PrimaryKeyAttribute() : this(0) { }

        /// <summary>
        /// Accepts any int, including negatives, with no range check.
        /// </summary>
        public PrimaryKeyAttribute(int columnOrder)
        {
            _ColumnOrder = columnOrder;
        }

        public int ColumnOrder => _ColumnOrder;
    }
}
