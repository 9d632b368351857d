using System;
using System.Runtime.CompilerServices;
using galvotor.Library.Attributes.Interfaces;

namespace galvotor.Library.Attributes.Excel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExcelWorksheetAttribute : BaseExcelAttribute
    {
        private readonly string m_Name;
        private bool m_FreezePanes;
        private int m_FreezePanesRow;
        private int m_FreezePanesColumn;

        /// <summary>
        /// A class is no member, so CallerMemberName leaves the name empty when none is given; the
        /// writer then names the sheet after the class. By default panes freeze at column 1 and
        /// row 2, which keeps the first row visible.
        /// </summary>
        public ExcelWorksheetAttribute([CallerMemberName] string name = "", bool freezePanes = false,
                                       int freezePanesColumn = 1, int freezePanesRow = 2)
        {
            m_Name = name;

            FreezePanes = freezePanes;
            FreezePanesColumn = freezePanesColumn;
            FreezePanesRow = freezePanesRow;
        }

        public string Name => m_Name;

        public bool FreezePanes
        {
            get => m_FreezePanes;
            set => m_FreezePanes = value;
        }

        public int FreezePanesRow
        {
            get => m_FreezePanesRow;
            set => m_FreezePanesRow = value;
        }

        public int FreezePanesColumn
        {
            get => m_FreezePanesColumn;
            set => m_FreezePanesColumn = value;
        }
    }
}
