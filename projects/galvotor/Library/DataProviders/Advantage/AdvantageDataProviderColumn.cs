/*
 * Holds one column's metadata for an Advantage table or view (name, CLR type, ordinal, nullability
 * and owning table or view) as plain settable properties.
 */
using System;

namespace galvotor.Library.DataProviders.Advantage
{
    public class AdvantageDataProviderColumn : IDataProviderColumn, IDataProviderObject
    {

        private string columnName;
        private Type dataType;
        private int ordinal;
        private IDataProviderTableOrView parentColumn;
        private bool isNullable;

        public string Name { get => columnName; set => columnName = value;}
        public Type DataType { get =>dataType; set => dataType = value ; }
        public int Ordinal { get => ordinal; set => ordinal = value ; }
        /// <summary>
        /// Holds the table or view that owns this column, despite the field's name.
        /// </summary>
        public IDataProviderTableOrView ParentColumnHolder { get => parentColumn; set => parentColumn = value;  }
        /// <summary>
        /// Read-only and always equal to Name.
        /// </summary>
        public string TechnicalName { get => this.Name; }

        public bool Nullable { get => this.isNullable; set => this.isNullable = value; }
    }
}
