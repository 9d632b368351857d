/*
 * Defines a fixed set of topics as int-backed enum members, each with a display label attached by
 * attribute. The topics cover data kinds, import and export plugins, and standalone actions.
 * Nothing here computes anything: what matters is the pairing of member name, number and label.
 * Every number from 0 through 158 is used exactly once. Declaration order and numeric order differ
 * near the end, so the highest value is not the last member written, and a new member must take
 * 159 or above.
 */
using System;

using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Attributes.DataAttributes
{
	/// <summary>
	/// Data topics that the tool handles: data kinds such as debtor, creditor, ledger, stock and
	/// staff records, plus the import and export plugins and actions that pass that data on. Each
	/// member carries a display label through LanguageDisplayName, and that label is what users
	/// see. The member name and its number stay fixed in code.
	/// </summary>
	public enum DataTopicEnum
	{   
        /// <summary>
        /// Zero is what an unset DataTopicEnum field or a default(DataTopicEnum) holds, so None
        /// also stands for "no topic chosen".
        /// </summary>
        [LanguageDisplayName("None")]
        None = 0,
        /// <summary>
        /// Every value is given explicitly. If topics are stored or exchanged as numbers, changing
        /// a number makes existing data point at another topic. New members therefore need a number
        /// of their own rather than a reordering of the existing ones.
        /// </summary>
        [LanguageDisplayName("Collector core module")]
        CollectorCoreModule = 1,
        /// <summary>
        /// Debtor data kinds form one unbroken block from 2 through 9. Other debtor kinds (tax
        /// lines, documents, transactions, account managers) hold numbers far from this block, so a
        /// range check such as "value between 2 and 9" does not catch every debtor topic.
        /// </summary>
        [LanguageDisplayName("Debtor master data")]
        DebtorMasterData = 2,
        [LanguageDisplayName("Debtor contacts master data")]
        DebtorContactsMasterData = 3,
        [LanguageDisplayName("Debtor sales orders")]
        DebtorSalesOrders = 4,
        [LanguageDisplayName("Debtor sales order lines")]
        DebtorSalesOrderLines = 5,
        [LanguageDisplayName("Debtor open items")]
        DebtorOpenItems = 6,
        [LanguageDisplayName("Debtor invoice headers")]
        DebtorInvoiceHeaders = 7,
        [LanguageDisplayName("Debtor invoice lines")]
        DebtorInvoiceLines = 8,
        [LanguageDisplayName("Debtor closed items")]
        DebtorClosedItems = 9,
        /// <summary>
        /// Creditor kinds here cover only 10 and 11; creditor invoice headers and creditor closed
        /// items sit at 147 and 149.
        /// </summary>
        [LanguageDisplayName("Creditor master data")]
        CreditorMasterData = 10,
        [LanguageDisplayName("Creditor open items")]
        CreditorOpenItems = 11,
        /// <summary>
        /// General ledger kinds occupy 12 through 17, and the ledger transaction kind sits outside
        /// this run at 104.
        /// </summary>
        [LanguageDisplayName("General ledger master data")]
        GeneralLedgerMasterData = 12,
        [LanguageDisplayName("General ledger journal master data")]
        GeneralLedgerJournalMasterData = 13,
        [LanguageDisplayName("General ledger charts of accounts")]
        GeneralLedgerChartsOfAccounts = 14,
        [LanguageDisplayName("General ledger financial years")]
        GeneralLedgerFinancialYears = 15,
        [LanguageDisplayName("General ledger financial periods")]
        GeneralLedgerFinancialPeriods = 16,
        [LanguageDisplayName("General ledger balances")]
        GeneralLedgerBalances = 17,
        /// <summary>
        /// Stock item kinds take 18 through 20; the separate Stock member at 105 is a distinct
        /// value with a label of its own, not an alias of any of these.
        /// </summary>
        [LanguageDisplayName("Stock item master data")]
        StockItemMasterData = 18,
        [LanguageDisplayName("Stock item group master data")]
        StockItemGroupMasterData = 19,
        [LanguageDisplayName("Stock item transactions")]
        StockItemTransactions = 20,
        /// <summary>
        /// Human resources kinds take 21 through 25, the last data-kind block before the plugin
        /// range opens at 26.
        /// </summary>
        [LanguageDisplayName("Human resources employee master data")]
        HRMEmployeeMasterData = 21,
        [LanguageDisplayName("Human resources employer master data")]
        HRMEmployerMasterData = 22,
        [LanguageDisplayName("Human resources job title master data")]
        HRMJobTitleMasterData = 23,
        [LanguageDisplayName("Human resources department master data")]
        HRMDepartmentMasterData = 24,
        [LanguageDisplayName("Human resources absence transactions")]
        HRMAbsenceTransactions = 25,
		/// <summary>
		/// From here, members name plugins and actions rather than data kinds. Both sorts share one
		/// number range, so a number alone does not tell which sort a topic is.
		/// </summary>
		[LanguageDisplayName("Creditsafe Export Plugin")]
		CreditSafePlugin = 26,
		/// <summary>
		/// The label is free text, so it may hold spaces, parentheses or symbols that an identifier
		/// cannot; changing a label changes only what users see, while renaming a member breaks
		/// code that refers to it by name.
		/// </summary>
		[LanguageDisplayName("ACF NL Export Plugin")]
		ACFNLExportPlugin = 27,
		[LanguageDisplayName("ACF UK Export Plugin")]
		ACFUKExportPlugin = 28,
		[LanguageDisplayName("TKB Export Plugin")]
		TKBExportPlugin = 29,
		[LanguageDisplayName("The Invoice Managers - CashflowByWeb Export Plugin")]
		TheInvoiceManagersCashflowByWebExportPlugin = 30,
		/// <summary>
		/// A data kind numbered inside the plugin run: whether a topic is data or a plugin has to
		/// come from the member itself, not from where its number falls.
		/// </summary>
		[LanguageDisplayName("Payment conditions master data")]
		PaymentConditionsMasterData = 31,
		[LanguageDisplayName("BNP Paribas Fortis Factor Export plugin")]
		BNPParibbasFortisFactorExportPlugin = 32,
		[LanguageDisplayName("Aertery BeFInce Export plugin")]
		AerteryBeFinceExportPlugin = 33,
		[LanguageDisplayName("ING Commercial Finance Export plugin")]
		INGCommercialFinanceExportPlugin = 34,
		[LanguageDisplayName("Payt Debiteurenbeheer Export plugin")]
		PaytDebiteurenhebeerExportPlugin = 35,
		[LanguageDisplayName("Kredietbewaking Bouw Export plugin")]
		KredietbewakingBouwExportPlugin = 36,
		[LanguageDisplayName("ACF DE Export Plugin")]
		ACFDEExportPlugin = 37,
		[LanguageDisplayName("FRENNS Export Plugin")]
		FrennsExportPlugin = 38,
		[LanguageDisplayName("Hyarchis Export Plugin")]
		HyarchisExportPlugin = 39,
		/// <summary>
		/// This member name does not end in ExportPlugin, and several other plugin members end only
		/// in Plugin or in something else entirely, so checking a name's suffix does not find all
		/// plugins.
		/// </summary>
		[LanguageDisplayName("S4Dunning Export Plugin")]
		S4FinancialsS4Dunning = 40,
		[LanguageDisplayName("MaxCredible CCMS (Salesforce) Export Plugin")]
		MaxCredibleSalesforcePlugin = 41,
		[LanguageDisplayName("Qube Financing Export Plugin")]
		QubeFinancingPlugin = 42,
		[LanguageDisplayName("ABC Finance NLExport Plugin")]
		ABCFinanceNLPlugin = 43,
		[LanguageDisplayName("Order2Cash Export Plugin")]
		Order2CashPlugin = 44,
		[LanguageDisplayName("ING Wholesale Banking Export Plugin")]
		INGWholesaleBankingExportPlugin = 45,
		[LanguageDisplayName("Buckaroo SEPA Export Plugin")]
		BuckarooSEPAExportPlugin = 46,
		[LanguageDisplayName("Buckaroo Credit Management Export Plugin")]
		BuckarooCreditManagementExportPlugin = 47,
		[LanguageDisplayName("Atradius Export Plugin")]
		AtradiusExportPlugin = 48,
		/// <summary>
		/// Import plugins share one number sequence with export plugins; the direction shows only
		/// in the name and label, as with this member at 49 and the next two at 50 and 51.
		/// </summary>
		[LanguageDisplayName("TASBooks Import Plugin")]
		TASBooksImportPlugin = 49,
		[LanguageDisplayName("SAP Business One Sql Server Import Plugin")]
		SAPBusinessOneSqlServerImportPlugin = 50,
		[LanguageDisplayName("SAP (RFC) Import Plugin")]
		SapRfcImportPlugin = 51,
		[LanguageDisplayName("Raiffeisen Factor Bank Export Plugin")]
		RaiffeisenFactorBankExportPlugin = 52,
		[LanguageDisplayName("D&B Trade Export Plugin")]
		DnbTradeExportPlugin = 53,
		[LanguageDisplayName("ZEG EDIFACT Export Plugin")]
		ZEGEdifactExportPlugin = 54,
		[LanguageDisplayName("NL Credit Services Export Plugin")]
		NLCreditServicesExportPlugin = 55,
		[LanguageDisplayName("Metodo (Sql Server) Import Plugin")]
		MetodoSqlServerImportPlugin = 56,
		[LanguageDisplayName("Business Linea Net (Sql Server) Import Plugin")]
		BusinessLineaNetSqlServerImportPlugin = 57,
		[LanguageDisplayName("IMNederland Export Plugin")]
		IMNederlandExportPlugin = 58,
		[LanguageDisplayName("Cargowise (Sql Server) Import Plugin")]
		CargowiseSqlServerImportPlugin = 59,
		[LanguageDisplayName("Carwise (Sql Server) Import Plugin")]
		CarwiseSqlServerImportPlugin = 60,
		[LanguageDisplayName("Facturis Export Plugin")]
		FacturisExportPlugin = 61,
		[LanguageDisplayName("Multivers Import Plugin")]
		MultiversImportPlugin = 62,
		[LanguageDisplayName("Microsoft Dynamics AX Import Plugin")]
		MicrosoftDynamicsAXImportPlugin = 63,
        [LanguageDisplayName("Rabo Factoring clean up Mt940 or CamT053")]
        RaboFactoringCleanUptMt940OrCamT053Action = 64,
		[LanguageDisplayName("Onguard CreditManager Export Plugin")]
		OnguardCreditManagerExportPlugin = 65,
		[LanguageDisplayName("BVCM CreditManager Export Plugin")]
		BVCMCreditManagerExportPlugin = 66,
		[LanguageDisplayName("Graydon Ledger Analyzer Export Plugin")]
		GraydonLedgerAnalyzerExportPlugin = 67,
		/// <summary>
		/// Named as a custom plugin rather than an import or export plugin. Its label names the
		/// target of the member at 44, yet the enum records no link between the two values.
		/// </summary>
		[LanguageDisplayName("Obdelio SAP iDoc to Order2Cash Custom Plugin")]
		ObdelioSapIDocToOrder2CashCustomPlugin = 68,
		[LanguageDisplayName("Convert SAP iDoc to UBL action")]
		ObdelioConvertSapIDocToUblAction = 69,
		[LanguageDisplayName("Generate invoice pdf from template")]
		GenerateInvoicePDFFromTemplate = 70,
		[LanguageDisplayName("Alfresco DMS export plugin")]
		AlfrescoDMSExportPlugin = 71,
		[LanguageDisplayName("BNP Paribas Factor (NL/AQ) export plugin")]
		BNPParibasFactorNLExportPlugin = 72,
		[LanguageDisplayName("KBC Commercial Finance Export Plugin")]
		KBCCommercialFinanceExportPlugin = 73,
		/// <summary>
		/// A data kind added among the plugins: its value follows the numbering order, not the
		/// grouping by subject.
		/// </summary>
		[LanguageDisplayName("Debtor invoice tax lines")]
		DebtorInvoiceTaxLines = 74,
		[LanguageDisplayName("Outstanding24 Export Plugin")]
		Outstanding24ExportPlugin = 75,
		[LanguageDisplayName("Generic Pdf export plugin")]
		GenericPdfExportPlugin = 76,
		[LanguageDisplayName("ING Commercial Finance BeLux N.V. Export plugin")]
		INGCommercialFinanceBeLuxNVExportPlugin = 77,
		[LanguageDisplayName("CreditDevice Export plugin")]
		CreditDeviceExportPlugin = 78,
		[LanguageDisplayName("BNP Paribas Factor (DK/AQ) export plugin")]
		BNPParibasFactorDKExportPlugin = 79,
		[LanguageDisplayName("Mail to Pay export plugin")]
		MailToPayExportPlugin = 80,
		[LanguageDisplayName("Siemens Financial Services (SFS COF-IF Aquarius) export plugin")]
		SiemensFinancialServicesSFSCOFIFAquariusExportPlugin = 81,
		[LanguageDisplayName("BNP Paribas Commericial Finance (UK/Aquarius-SF) export plugin")]
		BNPParibasCommercialFinanceUKExportPlugin = 82,
		[LanguageDisplayName("Incassotool export plugin")]
		IncassotoolExportPlugin = 83,
		[LanguageDisplayName("Sftp File Sync export plugin")]
		SftpFileSyncExportPlugin = 84,
		/// <summary>
		/// The label and the member name differ in wording here, so finding this topic means
		/// searching for the member name in code and for the label text in user-facing output.
		/// </summary>
		[LanguageDisplayName("d-basics Export export plugin")]
		galvotorExportExportPlugin = 85,
		/// <summary>
		/// Calling ToString on a DataTopicEnum value gives the member name, such as
		/// TestReportAction, not the attribute label; the label has to be read from the attribute.
		/// </summary>
		[LanguageDisplayName("Test report action")]
		TestReportAction = 86,
		[LanguageDisplayName("Debtorcare export plugin")]
		DebtorcareExportPlugin = 87,
		[LanguageDisplayName("Converters export plugin")]
		ConvertorsExportPlugin = 88,
		[LanguageDisplayName("Branche Creditmanagement export plugin")]
		BrancheCreditManagementExportPlugin = 89,
		[LanguageDisplayName("Eurofactor export plugin")]
		EurofactorExportPlugin = 90,

		/// <summary>
		/// Blank lines between members have no effect on the values, since each number is still
		/// given explicitly.
		/// </summary>
		[LanguageDisplayName("Coface export plugin")]
		CofaceExportPlugin = 91,

		[LanguageDisplayName("Targo Commercial Finance DE export plugin")]
		TargoCommercialFinanceDEExportPlugin = 92,

		[LanguageDisplayName("Ellisphere export plugin")]
		EllisphereExportPlugin = 93,

		[LanguageDisplayName("Order2Cash Credit2Control(CT) export plugin")]
		Order2CashCredit2ControlCTExportPlugin = 94,

		[LanguageDisplayName("PB Factoring export plugin")]
		PbFactoringExportPlugin = 95,
		[LanguageDisplayName("BNP Paribas Factor Gmbh (DE/Efcom) export plugin")]
		BNPParibasFactorDeEfcomExportPlugin = 96,

		[LanguageDisplayName("Twikey Export Plugin")]
		TwikeyExportPlugin = 97,
		[LanguageDisplayName("Intellerts Export Plugin")]
		IntellertsExportPlugin = 98,
		[LanguageDisplayName("SüdFactoring Full Service export Plugin")]
		SudFactoringFullServiceExportPlugin = 99,
		[LanguageDisplayName("SüdFactoring In-House export Plugin")]
		SudFactoringInHouseExportPlugin = 100,
		[LanguageDisplayName("Galvotor Assets Basic Export Plugin")]
		GalvotorAssetBasicsExportPlugin = 101,
		/// <summary>
		/// This plugin at 102 is a different value from the DataDump data kind at 112; the two are
		/// separate topics even though their labels are alike.
		/// </summary>
		[LanguageDisplayName("d-basics DataDumper export Plugin")]
		galvotorDataDumperExportPlugin = 102,

		[LanguageDisplayName("AAA Collect Export Plugin")]
		AaaCollectExportPlugin = 103,
        /// <summary>
        /// A further block of data kinds, numbered after the plugins that came before it.
        /// </summary>
        [LanguageDisplayName("General ledger transaction")]
        GeneralLedgerTransaction = 104,
		[LanguageDisplayName("Stock")]
		Stock = 105,
		[LanguageDisplayName("Bank account")]
		BankAccount = 106,
		/// <summary>
		/// Company, country, currency, language and tax reference data take 107 through 111 in an
		/// unbroken row.
		/// </summary>
		[LanguageDisplayName("Company master data")]
		CompanyMasterData = 107,
		[LanguageDisplayName("Country data")]
		CountryMasterData = 108,
		[LanguageDisplayName("Currency master data")]
		CurrencyMasterData = 109,
		[LanguageDisplayName("Language master data")]
		LanguageMasterData = 110,
		[LanguageDisplayName("Tax master data")]
		TaxMasterData = 111,
        /// <summary>
        /// Closes the run of data kinds that began at 104; the member at 113 is a plugin again.
        /// </summary>
        [LanguageDisplayName("Data dump")]
        DataDump = 112,
        [LanguageDisplayName("iProveedor export plugin")]
        iProveedorExportPlugin = 113,
        [LanguageDisplayName("Impact Factoring export plugin")]
        ImpactFactoringExportPlugin = 114,
        [LanguageDisplayName("Qube Servicing CreditManager export plugin")]
        QubeServicingCreditManagerExportPlugin = 115,
        /// <summary>
        /// The document kinds for open items and invoices take 116 and 117, separate values from
        /// the open item and invoice header kinds at 6 and 7 that they relate to by name.
        /// </summary>
        [LanguageDisplayName("Debtor open item documents")]
        DebtorOpenItemDocuments = 116,
        [LanguageDisplayName("Debtor invoice documents")]
        DebtorInvoiceHeaderDocuments = 117,
        [LanguageDisplayName("Debiweb export plugin")]
        DebiwebExportPlugin = 118,
        [LanguageDisplayName("Demica export plugin")]
        DemicaExportPlugin = 119,
        [LanguageDisplayName("AON PolicyManager export plugin")]
        AonPolicyManagerExportPlugin = 120,
        [LanguageDisplayName("BNP Paribas FileUpload export plugin")]
        BnpParibasFileUploadExportPlugin = 121,
        [LanguageDisplayName("Demica (/Coface TBI) eport plugin")]
        DemicaCofaceTBIExportPlugin = 122,
        /// <summary>
        /// A debtor kind holding 123, the next number after the plugin at 122, so no gaps are kept
        /// free for later data kinds.
        /// </summary>
        [LanguageDisplayName("Debtor transactions")]
        DebtorTransactions = 123,
        [LanguageDisplayName("EK Servicegroup (EDIFACT) export plugin")]
        EKServicegroupExportPlugin = 124,
        [LanguageDisplayName("GGN Collections export plugin")]
        GGNCollectionsExportPlugin = 125,
        [LanguageDisplayName("Deutsche Bank Cash Flow Forecasting export plugin")]
        DeutscheBankCashFlowForecastingExportPlugin = 126,
        [LanguageDisplayName("CommerzFactoring export plugin")]
        CommerzFactoringExportPlugin = 127,
        [LanguageDisplayName("financial.service.plus export plugin")]
        FinancialServicePlusExportPlugin = 128,
        [LanguageDisplayName("Atradius Collectionr GetPaid export plugin")]
        AtradiusCollectionsGetPaidExportPlugin = 129,
        [LanguageDisplayName("Eurofactor EOL export plugin")]
        EurofactorEOLExportPlugin = 130,
        [LanguageDisplayName("Togather Finance export plugin")]
        TogatherFinanceExportPlugin = 131,
        [LanguageDisplayName("NL Factoring 360 export plugin")]
        NLFactoring360ExportPlugin = 132,
        [LanguageDisplayName("SmartStock export plugin")]
		SmartStockExportPlugin = 133,
		[LanguageDisplayName("Bibby Financial Services export plugin")]
		BibbyFinancialServicesExportPlugin = 134,
		[LanguageDisplayName("Demica DevelopementSheet export plugin")]
		DemicaDevelopmentSheetExportPlugin = 135,
		[LanguageDisplayName("akf export plugin")]
		AkfExportPlugin = 136,
		[LanguageDisplayName("CollectOnline export plugin")]
		CollectOnlineExportPlugin = 137,
        [LanguageDisplayName("RaboFactoring export plugin")]
        RaboFactoringExportPlugin = 138,
        [LanguageDisplayName("RaboFactoring (HPD Lendscape®) export plugin")]
        RaboFactoringHpdLendscapeExportPlugin = 139,
        [LanguageDisplayName("Credit Alliance export plugin")]
        CreditAllianceExportPlugin = 140,
        [LanguageDisplayName("Eurofactor EOL International Client export plugin")]
        EurofactorEOLInternationalClientsExportPlugin = 141,
        [LanguageDisplayName("HPD Gemini export plugin")]
        GeminiExportPlugin = 142,
        [LanguageDisplayName("Onguard ICMS export plugin")]
        OnguardICMSExportPlugin = 143,
        /// <summary>
        /// Declared here but numbered 158, above every member that follows it, so the next unused
        /// value is 159, not 158. Enum.GetValues returns values sorted by number, so this topic
        /// comes last in that list even though it is not last in the source.
        /// </summary>
        [LanguageDisplayName("Creditpartners export plugin")]
        CreditpartnersExportPlugin = 158,
        /// <summary>
        /// Numbering resumes at 144, right after 143, and runs without gaps through 157; the member
        /// just above does not take part in this sequence.
        /// </summary>
        [LanguageDisplayName("Coface Factoring V4 export plugin")]
        CofaceFactoringV4ExportPlugin = 144,
        [LanguageDisplayName("Qube Financing CreditManager export plugin")]
        QubeFinancingCreditManagerExportPlugin = 145,
        [LanguageDisplayName("TreasurUp export plugin")]
        TreasurUpExportPlugin = 146,
        /// <summary>
        /// The creditor kinds at 147 and 149 are split by a plugin at 148, so they are not
        /// contiguous either.
        /// </summary>
        [LanguageDisplayName("Creditor invoice headers")]
        CreditorInvoiceHeaders = 147,
        [LanguageDisplayName("UniCredit exportplugin")]
        UniCreditExportPlugin = 148,
        [LanguageDisplayName("Creditor closed items")]
        CreditorClosedItems = 149,
        [LanguageDisplayName("iController export plugin")]
        IcontrollerExportPlugin = 150,
        [LanguageDisplayName("Alfa Commercial Finance export plugin")]
        AlfaCommercialFinanceExportPlugin = 151,
        /// <summary>
        /// A debtor data kind at 152, placed between plugin values like the other later data kinds.
        /// </summary>
        [LanguageDisplayName("Debtor Account Managers")]
        DebtorAccountManagers = 152,
        [LanguageDisplayName("Recovr export plugin")]
        RecovrExportPlugin = 153,
        [LanguageDisplayName("Creditreform export plugin")]
        CreditreformExportPlugin = 154,
        [LanguageDisplayName("Dynamo Retail Group (EDIFACT) export plugin")]
        DynamoRetailGroupEdiFactExportPlugin = 155,
        [LanguageDisplayName("Nymus export plugin")]
        NymusExportPlugin = 156,
        /// <summary>
        /// The highest number in this stretch is 157, and 158 is already taken by the member
        /// declared earlier, so a member added after this one needs 159. Casting an int outside 0
        /// through 158 to DataTopicEnum compiles and does not throw. The result has no member name
        /// and no label, and Enum.IsDefined returns false for it.
        /// </summary>
        [LanguageDisplayName("Diesis (UBL) export plugin")]
        DiesisUblPlugin = 157,
    }
}
