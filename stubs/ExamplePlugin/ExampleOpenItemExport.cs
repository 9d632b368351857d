using galvotor.Library.Attributes.Support;

namespace galvotor.Plugins.Example
{
    /// <summary>
    /// One line of the export file: the field attributes name the columns.
    /// </summary>
    public class ExampleOpenItemExport
    {
        [FieldName("Code")]
        public string Code { get; set; }

        [FieldName("Debtor")]
        public string DebtorCode { get; set; }

        [FieldName("Invoice")]
        public string InvoiceNumber { get; set; }

        [FieldName("Currency")]
        public string Currency { get; set; }

        [FieldName("Amount")]
        public decimal? Amount { get; set; }

        [FieldName("OpenAmount")]
        public decimal? OpenAmount { get; set; }
    }
}
