/*
 * Holds one column's metadata for the CashWin provider as plain settable state: name, CLR type,
 * zero-based position and the owning table or view. CashWinDataProviderTable.Columns builds
 * instances and sets every property in an object initializer. Nothing here checks the values or
 * links them to one another.
 */
using System;

namespace galvotor.Library.DataProviders.CashWin
{
    public class CashWinDataProviderColumn : Library.DataProviders.IDataProviderColumn
    {

        private string name;
        private Type dataType;
        private int ordinal;
        private IDataProviderTableOrView parentTableOrView;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public Type DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
            }
        }

        public int Ordinal
        {
            get
            {
                return ordinal;
            }
            set
            {
                ordinal = value;
            }
        }

        public IDataProviderTableOrView ParentColumnHolder
        {
            get
            {
                return parentTableOrView;
            }
            set
            {
                parentTableOrView = value;
            }
        }

        /// <summary>
        /// Returns Name itself, so the technical and display names are always the same and change
        /// together whenever Name is set.
        /// </summary>
        public string TechnicalName
        {
            get
            {
                return Name;
            }
        }
    }
}
