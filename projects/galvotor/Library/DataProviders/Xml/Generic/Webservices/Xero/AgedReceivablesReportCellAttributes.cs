namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
    /// <summary>
    /// This object contains the attributes for a given cell in the aged receivables report
    /// </summary>
    public class AgedReceivablesReportCellAttributes
    {
        /// <summary>
        /// The value of the attribute
        /// </summary>
        public string Value;
        /// <summary>
        /// The attribute ID
        /// </summary>
        public string Id;
    }
}
