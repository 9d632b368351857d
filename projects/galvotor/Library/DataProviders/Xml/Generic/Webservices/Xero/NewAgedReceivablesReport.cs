using System.Linq;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
    /// <summary>
    /// This object contains the items from the Aged Receivables Report from Xero.
    /// </summary>
    public class NewAgedReceivablesReport
    {
        private string _contactId;
        private string _id;
        private TransactionType _transactionType;
        private string _rowType;
        private RowInfoType _rowInfoType;
        /// <summary>
        /// Dates are kept as strings in whatever form the source gave. Sorting or comparing them as
        /// text is only right if that form sorts in date order.
        /// </summary>
        private string _date;
        private string _number;
        private string _dueDate;
        private string _paymentCondition;
        /// <summary>
        /// Each amount is text paired with its own currency text. Nothing here parses or reconciles
        /// them: a row with Total 100, Paid 30 and Credited 20 is stored as given even if Due is
        /// not 50.
        /// </summary>
        private string _total, _totalCurrency;
        private string _paid, _paidCurrency;
        private string _credited, _creditedCurrency;
        private string _due, _dueCurrency;
        /// <summary>
        /// DueBase is the due amount in the base currency. It has no currency field of its own and
        /// can differ from Due when DueCurrency is not the base currency.
        /// </summary>
        private string _dueBase;

        /// <summary>
        /// This contructor passes the required data into the constructor.
        /// </summary>
        public NewAgedReceivablesReport(string contactId, TransactionType tt, string id, RowInfoType rowInfoType, string header, string date,
            string number, string dueDate, string paymentCondition,
            string total, string totalCurrency, string paid, string paidCurrency,
            string credited, string creditedCurrency, string due, string dueCurrency, string dueBase)
        {
            // Every argument is stored unchanged through its property and none is checked, so
            // nulls and empty strings pass straight through.
            this.ContactId = contactId;
            this.Id = id;
            // The header argument becomes RowType. The parameter order (contactId, tt, id,
            // rowInfoType, header, ...) differs from the property order, so callers passing by
            // position must follow the signature.
            this.RowType = header;
            // RowInfoType is an enum while RowType is free text. The two are set independently and
            // never compared.
            this.RowInfoType = rowInfoType;
            this.TransactionType = tt;
            this.Date = date;
            this.Number = number;
            this.DueDate = dueDate;
            this.PaymentCondition = paymentCondition;
            this.Total = total;
            this.TotalCurrency = totalCurrency;
            this.Paid = paid;
            this.PaidCurrency = paidCurrency;
            this.Credited = credited;
            this.CreditedCurrency = creditedCurrency;
            this.Due = due;
            this.DueCurrency = dueCurrency;
            this.DueBase = dueBase;
        }

        /// <summary>
        /// The contact Id
        /// </summary>
        public string ContactId
        {
            get { return _contactId; }
            set { _contactId = value; }
        }
        /// <summary>
        /// The transaction Id
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// The enum value to say whether the row is a ACCRECCREDIT or INVOICE or PAYMENT
        /// </summary>
        public TransactionType TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }
        /// <summary>
        /// Purpose of this row
        /// </summary>
        public string RowType
        {
            get { return _rowType; }
            set { _rowType = value; }
        }
        /// <summary>
        /// The row info type
        /// </summary>
        public RowInfoType RowInfoType
        {
            get { return _rowInfoType; }
            set { _rowInfoType = value; }
        }
        /// <summary>
        /// The Transaction Date
        /// </summary>
        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }
        /// <summary>
        /// The Transactions Transaction Number
        /// </summary>
        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }
        /// <summary>
        /// the Transaction Due Date
        /// </summary>
        public string DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }
        /// <summary>
        /// The Payment Conditions
        /// </summary>
        public string PaymentCondition
        {
            get { return _paymentCondition; }
            set { _paymentCondition = value; }
        }
        /// <summary>
        /// The total
        /// </summary>
        public string Total
        {
            get { return _total; }
            set { _total = value; }
        }
        /// <summary>
        /// The total Curency
        /// </summary>
        public string TotalCurrency
        {
            get { return _totalCurrency; }
            set { _totalCurrency = value; }
        }
        /// <summary>
        /// the amount paid
        /// </summary>
        public string Paid
        {
            get { return _paid; }
            set { _paid = value; }
        }
        /// <summary>
        /// The amount paid Currency
        /// </summary>
        public string PaidCurrency
        {
            get { return _paidCurrency; }
            set { _paidCurrency = value; }
        }
        /// <summary>
        /// The credited amount
        /// </summary>
        public string Credited
        {
            get { return _credited; }
            set { _credited = value; }
        }
        /// <summary>
        /// The Credited amount Currency
        /// </summary>
        public string CreditedCurrency
        {
            get { return _creditedCurrency; }
            set { _creditedCurrency = value; }
        }
        /// <summary>
        /// the due amount
        /// </summary>
        public string Due
        {
            get { return _due; }
            set { _due = value; }
        }
        /// <summary>
        /// The due Currency
        /// </summary>
        public string DueCurrency
        {
            get { return _dueCurrency; }
            set { _dueCurrency = value; }
        }
        /// <summary>
        /// the due amount in base currency
        /// </summary>
        public string DueBase
        {
            get { return _dueBase; }
            set { _dueBase = value; }
        }
        
    }
}
