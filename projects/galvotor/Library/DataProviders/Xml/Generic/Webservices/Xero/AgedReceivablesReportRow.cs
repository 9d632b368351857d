using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
    /// <summary>
    /// One report row. Cells stays null until assigned, and nothing here ties it to RowType, so
    /// callers check both.
    /// </summary>
    public class AgedReceivablesReportRow
    {
        private string _rowTypeId;
        private List<AgedReceivablesReportCells> _cellValues;

        /// <summary>
        /// Sets the row type
        /// </summary>
        public string RowType { get => _rowTypeId; set => _rowTypeId = value; }
        /// <summary>
        /// If the RowType is a "Row" - this is a list of the cells with the values
        /// </summary>
        public List<AgedReceivablesReportCells> Cells { get => _cellValues; set => _cellValues = value; }
    }
}
