// ReSharper disable CheckNamespace

namespace galvotor.Common.Objects.Constants
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Holds display texts as compile-time string constants. The compiler concatenates the derived
    /// ones, so editing a base text such as Debtor changes every text built from it. Because they
    /// are const, their values are copied into each assembly that reads them, so callers in other
    /// assemblies only see a change after they are rebuilt.
    /// </summary>
    public static class LanguageConstants
    {
        public const string File = "File";
        public const string Files = "Files";
        public const string And = "And";
        /// <summary>
        /// Constants ending in L start with a space and hold lower-case text, so they can be
        /// appended straight after another word. For example, Debtor + InvoiceL gives 'Debtor
        /// invoice'.
        /// </summary>
        public const string AndL = " and";
        public const string FromL = " from";
        /// <summary>
        /// Has spaces on both sides so it can sit between two phrases, as in DebtorsAndOpenItems.
        /// </summary>
        public const string AndCL = " and ";

        public const string Company = "Company";
        public const string Debtor = "Debtor";
        public const string Debtors = "Debtors";
        public const string Creditor = "Creditor";
        public const string Creditors = "Creditors";
        public const string Stock = "Stock";
        public const string Dropped = "Dropped";
        public const string Contacts = "Contacts";
        public const string ContactsL = " contacts";
        public const string AccountManagerL = " account managers";
        public const string Users = "Users";

        public const string BankAccountsL = "bank accounts";
        public const string BankAccounts = "Bank accounts";

        public const string Addresses = "Addresses";
        public const string AddressesL = " addresses";

        public const string MasterData = "Master data";
        public const string MasterDataL = " master data";

        public const string CorporateRating = "Corporate rating";
        public const string CorporateRatingL = " corporate rating";

        public const string Header = "Header";
        public const string HeaderL = " header";
        public const string Footer = "Footer";
        public const string FooterL = " footer";

        public const string Lines = "Lines";
        public const string LinesL = " lines";
        public const string LineL = " line";
        public const string ItemsL = " items";
        public const string Invoice = "Invoice";
        public const string InvoiceL = " invoice";
        public const string CreditInvoiceL = " credit invoice";
        public const string DocumentsL = " documents";
        public const string Sales = "Sales";
        public const string Purchase = "Purchase";
        public const string OrderLinesL = " order lines";
        public const string OrdersL = " orders";
        public const string OpenItems = "Open items";
        public const string OpenItemsL = " open items";
        public const string ClosedItems = "Closed items";
        public const string ClosedItemsL = " closed items";
        public const string InvoiceItems = "Invoice items";
        public const string InvoiceItemsL = " invoice items";
        public const string CreditInvoiceItemsL = " credit invoice items";
        public const string InvoiceLines = "Invoice lines";
        public const string InvoiceLinesL = " invoice lines";
        public const string InvoiceLineL = " invoice line";
        public const string CompanyInformation = "Company information";
        public const string CompanyAddress = "Company address";
        public const string CompanyBankAccounts = "Company bank accounts";
        public const string Countries = "Countries";
        public const string Currencies = "Currencies";
        public const string Languages = "Languages";
        /// <summary>
        /// The text is 'Payment term' whatever the constant is called; PaymentConditions gives
        /// 'Payment terms'.
        /// </summary>
        public const string PaymentCondition = "Payment term";
        public const string PaymentConditions = "Payment terms";
        /// <summary>
        /// Built from PaymentConditions, giving 'Payment terms master data'.
        /// </summary>
        public const string PaymentConditionsMasterData = PaymentConditions + " master data";
        public const string PaymentMethod = "Payment method";
        public const string PaymentMethods = "Payment methods";
        public const string AllowanceCharge = "Allowance/Charge";
        /// <summary>
        /// Holds the same text as Files, 'Files'.
        /// </summary>
        public const string FileData = "Files";
        public const string WebserviceMetaData = "Webservice meta data";
        public const string UploadFile = "Upload file";
        public const string UploadFiles = "Upload files";

        /// <summary>
        /// Gives 'Stock master data'.
        /// </summary>
        public const string StockMasterData = Stock + " master data";
        
        public const string DebtorLimitHeader = Debtor + " limit " + HeaderL;
        public const string DebtorLimit = Debtor + " limit";
        public const string DebtorLimitDropped = Debtor + " limit dropped";
        /// <summary>
        /// Gives 'New Debtors', keeping the capital from Debtors.
        /// </summary>
        public const string NewDebtors = "New " + Debtors;

        /// <summary>
        /// Gives 'New Debtor master data'; the header constant extends it to 'New Debtor master
        /// data header'.
        /// </summary>
        public const string NewDebtorMasterData = "New " + Debtor + " master data";
        public const string NewDebtorMasterDataHeader = NewDebtorMasterData + " header";
        public const string DebtorMasterDataHeader = Debtor + " master data header";
        public const string ValidationReport = "Validation report";
        public const string DebtorMasterData = Debtor + " master data";
        public const string DebtorMasterDataFooter = Debtor + " master data footer";
        public const string DebtorCorporateRating = Debtor + " corporate rating";
        /// <summary>
        /// Gives 'Dropped Debtor master data'; the capital D comes from the literal, not from
        /// Debtor.
        /// </summary>
        public const string DroppedDebtorMasterData = Dropped + " Debtor master data";
        public const string DebtorContacts = Debtor + " contacts";
        public const string DebtorAccountManagers = Debtor + " account managers";
        public const string DebtorBankAccounts = Debtor + " bank accounts";
        public const string DebtorAddresses = Debtor + " addresses";

        public const string DebtorOpenItemsHeader = Debtor + " open items header";
        public const string DebtorOpenItems = Debtor + " open items";
        public const string DebtorOpenItemsFooter = Debtor + " open items footer";
        /// <summary>
        /// Written as a single literal, so it reads 'New debtor open items' with a lower-case
        /// debtor and does not follow changes to Debtor.
        /// </summary>
        public const string NewDebtorOpenItems = "New debtor open items";
        public const string DroppedDebtorOpenItems = Dropped + " Debtor open items";
        public const string DebtorClosedItems = Debtor + " closed items";

        public const string DebtorInvoiceItemsHeader = Debtor + " invoice items header";
        public const string DebtorCreditInvoiceItemsHeader = Debtor + " credit invoice items header";
        public const string DebtorInvoiceItems = Debtor + " invoice items";
        public const string DebtorCreditInvoiceItems = Debtor + " credit invoice items";
        /// <summary>
        /// Expands to 'Debtor invoice items', the same text as DebtorInvoiceItems.
        /// </summary>
        public const string DebtorInvoices = Debtor + " invoice items";
        public const string DebtorInvoiceItemsFooter = Debtor + " invoice items footer";
        /// <summary>
        /// Debtor + InvoiceL + a space + AllowanceCharge gives 'Debtor invoice Allowance/Charge'.
        /// </summary>
        public const string DebtorInvoicesAllowanceCharge = Debtor + InvoiceL + " " + AllowanceCharge;
        public const string DroppedDebtorInvoices = Dropped + " Debtor invoice items";

        /// <summary>
        /// Joins two L constants: 'Debtor' + ' invoice' + ' line' gives 'Debtor invoice line'; the
        /// plural form gives 'Debtor invoice lines'.
        /// </summary>
        public const string DebtorInvoiceLine = Debtor + InvoiceL + LineL;
        public const string DebtorInvoiceLines = Debtor + InvoiceL + LinesL;
        /// <summary>
        /// Gives 'Debtor invoice Tax lines', with Tax capitalised by the literal.
        /// </summary>
        public const string DebtorInvoiceTaxLines = Debtor + InvoiceL + " Tax lines";
        
        /// <summary>
        /// Built on DebtorInvoiceLines, giving 'Debtor invoice lines Allowance/Charge'.
        /// </summary>
        public const string DebtorInvoiceLinesAllowanceCharge = DebtorInvoiceLines + " " + AllowanceCharge;
        public const string DebtorDocuments = Debtor + DocumentsL;
        /// <summary>
        /// A plain literal, so it does not follow changes to Debtor.
        /// </summary>
        public const string DebtorUblInvoices = "Debtor UBL invoices";

        public const string DebtorTransactions = Debtor + " transactions";
        /// <summary>
        /// 'Debtor transactions' + ' header' gives 'Debtor transactions header'.
        /// </summary>
        public const string DebtorTransactionsFileHeader = Debtor + " transactions" + HeaderL;


        public const string SalesOrders = "Sales orders";
        public const string SalesOrderLines = "Sales order lines";


        public const string CreditorMasterDataHeader = Creditor + " master data header";
        public const string CreditorMasterData = Creditor + " master data";
        public const string CreditorMasterDataFooter = Creditor + " master data footer";
        public const string CreditorCorporateRating = Creditor + " corporate rating";

        public const string CreditorContacts = Creditor + " contacts";
        public const string CreditorAddresses = Creditor + " addresses";
        public const string CreditorBankAccounts = Creditor + " bank accounts";

        public const string CreditorOpenItemsHeader = Creditor + " open items header";
        public const string CreditorOpenItems = Creditor + " open items";
        public const string CreditorOpenItemsFooter = Creditor + " open items footer";

        public const string CreditorInvoiceItems = Creditor + " invoice items";
        public const string CreditorClosedItems = Creditor + " closed items";

        public const string PurchaseOrders = "Purchase orders";
        public const string PurchaseOrderLines = "Purchase order lines";

        public const string TempData = "Temp data";
        public const string TaxCodes = "Tax codes";
        public const string FinancialYears = "Financial years";
        public const string FinancialPeriods = "Financial periods";
        public const string Journals = "Journals";

        public const string GeneralLedger = "General ledger";
        /// <summary>
        /// Built on GeneralLedger, giving 'General ledger accounts'; the classes, balances and
        /// transaction lines texts follow the same pattern.
        /// </summary>
        public const string GeneralLedgerAccounts = GeneralLedger + " accounts";
        public const string GeneralLedgerClasses = GeneralLedger + " classes";
        public const string GeneralLedgerBalances = GeneralLedger + " balances";
        public const string GeneralLedgerTransactionLines = GeneralLedger + " transaction lines";

        /// <summary>
        /// AndCL joins the two parts: 'Debtor master data and open items'.
        /// </summary>
        public const string DebtorsAndOpenItems = Debtor + " master data" + AndCL + "open items";
        public const string DebtorsAndInvoiceItems = Debtor + " master data" + AndCL + "invoice items";
        /// <summary>
        /// Appends FromL and OpenItemsL, giving 'Debtor master data and invoice items from open
        /// items'.
        /// </summary>
        public const string DebtorsAndInvoiceItemsFromOpenItems = Debtor + " master data" + AndCL + "invoice items" + FromL + OpenItemsL;

        public const string CreditorsAndOpenItems = Creditor + " master data" + AndCL + "open items";
        public const string CreditorsAndInvoiceItems = Creditor + " master data" + AndCL + "invoice items";

        public const string CreateExportFile = "Create export file";

        public const string ImportClosedItemsSince = "Import closed items since";
        /// <summary>
        /// Gives 'Import closed items since date'.
        /// </summary>
        public const string ImportClosedItemsSinceDate = ImportClosedItemsSince + " date";
        
        public const string StartDateForTheClosedItems = "Start date for the closed items";
        
        public const string SchemaVersion = "Schema version";
        
        public const string DebtorsControlFile = Debtors + " control file";
        /// <summary>
        /// Uses the plural Debtors, giving 'Debtors open items control file'.
        /// </summary>
        public const string DebtorsOpenItemsControlFile = Debtors + OpenItemsL + " control file";

        public const string AccountNumber = "Account number";

        public const string ExportAccount = "Export account";
        /// <summary>
        /// Appends 's' to ExportAccount for 'Export accounts'; ImportAccounts is built the same
        /// way.
        /// </summary>
        public const string ExportAccounts = ExportAccount + "s";
        
        public const string ImportAccount = "Import account";
        public const string ImportAccounts = ImportAccount + "s";

        /// <summary>
        /// Each filter text is the prefix 'Import filter: ' or 'Export filter: ' followed by its
        /// subject, for example 'Import filter: Debtor'.
        /// </summary>
        public const string ImportDebtorFilter = "Import filter: " + Debtor;
        public const string ImportDebtorOpenItemFilter = "Import filter: " + Debtor + " open item";
        /// <summary>
        /// Gives 'Import filter: Debtor open item with Debtor', so Debtor appears twice.
        /// </summary>
        public const string ImportDebtorOpenItemWithDebtorFilter = "Import filter: " + Debtor + " open item" + " with " + Debtor;
        /// <summary>
        /// InvoiceL supplies its own leading space, giving 'Import filter: Debtor invoice'.
        /// </summary>
        public const string ImportDebtorInvoiceFilter = "Import filter: " + Debtor + InvoiceL;
        public const string ImportDebtorClosedItemFilter = "Import filter: " + Debtor + " closed item";
        public const string ExportDebtorFilter = "Export filter: " + Debtor;
        public const string ExportDebtorOpenItemFilter = "Export filter: " + Debtor + " open item";
        public const string ExportDebtorOpenItemWithDebtorFilter = "Export filter: " + Debtor + " open item" + " with " + Debtor;
        public const string ExportDebtorInvoiceFilter = "Export filter: " + Debtor + InvoiceL;
        /// <summary>
        /// CreditInvoiceL gives 'Export filter: Debtor credit invoice'.
        /// </summary>
        public const string ExportDebtorCreditInvoiceFilter = "Export filter: " + Debtor + CreditInvoiceL;
        public const string ExportDebtorClosedItemFilter = "Export filter: " + Debtor + " closed item";
        /// <summary>
        /// The subject is a literal, giving 'Export filter: GL transaction line'.
        /// </summary>
        public const string ExportGLTransactionLineFilter = "Export filter: " + "GL transaction line";
        public const string ImportGLTransactionLineFilter = "Import filter: " + "GL transaction line";

        public const string DebtorFilterType = Debtor + " filter type";
        
        public const string ImportCreditorFilter = "Import filter: " + Creditor;
        public const string ImportCreditorOpenItemFilter = "Import filter: " + Creditor + " open item";
        public const string ImportCreditorOpenItemWithCreditorFilter = "Import filter: " + Creditor + " open item" + " with " + Creditor;
        public const string ImportCreditorInvoiceFilter = "Import filter: " + Creditor + InvoiceL;
        public const string ExportCreditorFilter = "Export filter: " + Creditor;
        public const string ExportCreditorOpenItemFilter = "Export filter: " + Creditor + " open item";
        public const string ExportCreditorOpenItemWithCreditorFilter = "Export filter: " + Creditor + " open item" + " with " + Creditor;
        public const string ExportCreditorInvoiceFilter = "Export filter: " + Creditor + InvoiceL;

        public const string CreditorFilterType = Creditor + " filter type";
        
        /// <summary>
        /// Contains the letter X as literal text; no number is put into it here.
        /// </summary>
        public const string ImportInvoicesNotOlderThanXDays = "Invoices not older than X days";
        /// <summary>
        /// Gives 'Debtor transactions not older than X days'.
        /// </summary>
        public const string ImportDebtorTransactionsNotOlderThanXDays = Debtor + " transactions" + " not older than X days";

        public const string AccountingYear = "Accounting year";

        public const string DataConnection = "Data connection";

        public const string ImportStockFilter = "Import filter: " + Stock;

        public const string AllCreditors = "All creditors";
        public const string AllDebtors = "All debtors";
        public const string ActiveDebtors = "Active debtors";

        /// <summary>
        /// The text is 'Net financeable value debtor open items', whatever the constant is called.
        /// </summary>
        public const string ExportAssets = "Net financeable value debtor" + OpenItemsL;

        public const string CreditorsForOpenItems = Creditors + " for" + OpenItemsL;
        /// <summary>
        /// ' for' plus OpenItemsL gives 'Debtors for open items'; CreditorsForOpenItems is built
        /// the same way.
        /// </summary>
        public const string DebtorsForOpenItems = Debtors + " for" + OpenItemsL;

        public const string DataDumps = "Data dumps";

        public const string DoNotImport = "Do not import";
    }
}
