using System;

namespace galvotor.Plugins.Example
{
    /// <summary>
    /// One row of the source query (columns of the same names) as the import reads it.
    /// </summary>
    public class ExampleOpenItemRecord
    {
        public string Code { get; set; }

        public string DebtorCode { get; set; }

        public string InvoiceNumber { get; set; }

        public DateTime? InvoiceDate { get; set; }

        public string Currency { get; set; }

        public decimal? Amount { get; set; }

        public decimal? OpenAmount { get; set; }
    }
}
