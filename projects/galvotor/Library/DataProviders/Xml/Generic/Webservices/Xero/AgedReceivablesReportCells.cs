using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
    /// <summary>
    /// This class contains the cells in the row of an aged receivables report
    /// </summary>
    public class AgedReceivablesReportCells
    {
        /// <summary>
        /// The Value of the cell
        /// </summary>
        public string Value;
        /// <summary>
        /// The Attributes on the cell
        /// </summary>
        public List<AgedReceivablesReportCellAttributes> Attributes;
    }
}
