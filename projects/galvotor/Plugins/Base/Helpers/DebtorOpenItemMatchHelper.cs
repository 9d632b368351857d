/*
 * Reconciles debtor open items in the company data tables. Each item with Status_In 'O' is paired
 * with an item in Status 'L' found through configurable join fields, and that item gets amounts
 * recomputed from the open item's invoice and credit-note transaction lines. The open item's
 * Status is then set to 'C', and the 'L' entity may be inserted again. The public Match methods
 * differ only in the field lists and flags they pass to the shared MatchingProcess.
 * MatchingProcess first rejects NULLs in the join fields, then does all per-item work inside one
 * transaction on the storage session, and finally writes a summary remark into the session action
 * when one was supplied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using galvotor.CompanyData.Model;
using galvotor.Library.BaseObjects;
using galvotor.Library.Language;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.Helper;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.OffSite.Objects.ActionDataClasses.Import;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.Storage;
using IQToolkit;
using IQToolkit.Data;
using IQToolkit.Data.Common;


namespace galvotor.Plugins.Base.Helpers
{
    /// <summary>
    /// Holds the matching settings given to the constructor and runs one matching pass per public
    /// Match call. The settings are not changed after construction, so one instance can run several
    /// passes with the same code lists.
    /// </summary>
    public class DebtorOpenItemMatchHelper
    {
        #region enums

        /// <summary>
        /// Each non-zero value carries the same suffix number as one of the Match methods below.
        /// Value 4 is absent, and the method with that suffix only throws.
        /// </summary>
        public enum MatchingTypeEnum
        {
            DoNotExecute = 0,

            DebtorCodeInvoiceNumberFCCurrencyCode_OpenAmount_3 = 3,

            DebtorCodeInvoiceNumberFCCurrencyCodeInvoiceDateDueDate_OriginalAmount_OpenAmount_VATAmount_5 = 5,

            DebtorCodeMatchCodeFCCurrencyCode_OpenAmountOnlyIfMatchCodeNotEmpty_6 = 6,

            DebtorCodeInvoiceNumberFCCurrencyCode_OpenAmount_7 = 7,

            DebtorCodeInvoiceNumberFCCurrencyCode_OriginalAmount_OpenAmount_VATAmount_8 = 8,

            DebtorCodeInvoiceNumberFCCurrencyCode_OriginalAmountOnlyIfMatchCodeNotEmpty_OpenAmount_VATAmountOnlyIfMatchCodeNotEmpty_9 = 9,

            DebtorCodeInvoiceNumberFCCurrencyCodeInvoiceDate_OriginalAmount_OpenAmount_VATAmount_MaxDueDateToLeading_10 = 10,
        }

        /// <summary>
        /// Read by the switch in MatchingProcess to decide whether the matched 'L' entity is
        /// inserted again after its amounts were recomputed.
        /// </summary>
        public enum LeadingRecordHandelingEnum
        {
            Default_DonT_Insert_If_Resulting_Open_Amount_Is_Zero = 0,

            Always_Insert_In_Open_Items = 1,

            Insert_In_Closed_Items_If_Resulting_Open_Amount_Is_Zero = 2,
        }

        /// <summary>
        /// MatchingProcess returns MatchingOk when every input row was matched,
        /// NotAllCouldBeMatched when at least one row was counted as not found, and EndedWithError
        /// when the transaction was rolled back.
        /// </summary>
        public enum MatchingResultEnum
        {
            Undefined = 0,
            MatchingOk = 1,
            NotAllCouldBeMatched = 2,
            EndedWithError = 3,
        }

        #endregion

        /// <summary>
        /// Storage used both for raw SQL queries and for the ORM session that owns the transaction.
        /// </summary>
        private IStorage _db;

        /// <summary>
        /// SQL fragment pasted verbatim into an IN (...) clause, so it must already be a
        /// comma-separated list of quoted literals.
        /// </summary>
        private string _invoiceTransactionTypeCodes;

        /// <summary>
        /// Same format as the invoice codes; the two lists are combined with OR to select invoice
        /// and credit-note transactions.
        /// </summary>
        private string _creditNoteTransactionTypeCodes;

        /// <summary>
        /// Order document type codes as an SQL IN-list fragment. Method 3 refuses to run when this
        /// is blank, and the order-line sum joins also depend on it.
        /// </summary>
        private string _orderTransactionTypeCodes;

        /// <summary>
        /// Chooses whether the recomputed 'L' entity is inserted, depending on the resulting open
        /// amount.
        /// </summary>
        private LeadingRecordHandelingEnum _leadingRecordHandeling;

        /// <summary>
        /// May be null; in that case MatchingProcess skips the import remark entirely.
        /// </summary>
        private ISessionAction _sessionAction;


        /// <summary>
        /// Only stores the arguments; nothing is validated here. Invalid SQL fragments surface
        /// later as query failures inside MatchingProcess.
        /// </summary>
        public DebtorOpenItemMatchHelper(IStorage contractDatabase, string transactionTypeCodesInvoice, string transactionTypeCodesCreditNote, string transactionTypeCodeSQLForOrder, LeadingRecordHandelingEnum leadingRecordHandeling, ISessionAction sessionAction)
        {
            this._db = contractDatabase;
            this._invoiceTransactionTypeCodes = transactionTypeCodesInvoice;
            this._creditNoteTransactionTypeCodes = transactionTypeCodesCreditNote;
            this._orderTransactionTypeCodes = transactionTypeCodeSQLForOrder;
            this._leadingRecordHandeling = leadingRecordHandeling;
            this._sessionAction = sessionAction;
        }


        /// <summary>
        /// Matches on invoice number, but restricts the 'L' lookup to order document types by
        /// passing an SQL AND-fragment as fieldsJoin. Only the open amount is updated.
        /// </summary>
        public bool MatchOnDebtorCodeInvoiceNumberFCCurrencyCode_OpenAmount_3()
        {
            if (string.IsNullOrWhiteSpace(this._orderTransactionTypeCodes))
            {
                throw new NotImplementedException("The function is only supported in combination with orders in CompanyData!");
            }

            // The fragment is appended after the join-field condition in the 'L' lookup query,
            // which is why it starts with AND.
            string curSQLForJoinToOrderType = "AND tDocumentType.`Code` IN (" + this._orderTransactionTypeCodes + ") ";

            // True only for MatchingOk. Partial matches and rolled-back runs both give false,
            // while a NULL found in the join fields throws out of this method instead.
            return this.MatchingProcess(curSQLForJoinToOrderType, "InvoiceNumber", "InvoiceNumber", false, false, false, true, false, false, false, false) == MatchingResultEnum.MatchingOk ? true : false;
        }



        /// <summary>
        /// Not available; every call throws NotImplementedException.
        /// </summary>
        public bool MatchOnDebtorCodeInvoiceNumberFCCurrencyCode_OriginalAmountOnlyForInvoicesAndCreditNotes_OpenAmount_4()
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Uses InvoiceDate, DueDate and InvoiceNumber as join fields and sets the original, open
        /// and VAT amounts on the matched entity.
        /// </summary>
        public bool MatchOnDebtorCodeInvoiceNumberFCCurrencyCodeInvoiceDateDueDate_OriginalAmount_OpenAmount_VATAmount_5()
        {

            return this.MatchingProcess("InvoiceDate, DueDate, InvoiceNumber", "InvoiceDate, DueDate, InvoiceNumber", "InvoiceDate, DueDate, InvoiceNumber", true, false, false, true, true, false, false, false) == MatchingResultEnum.MatchingOk ? true : false;

        }

        /// <summary>
        /// Uses MatchCode as fieldsJoin and Description as the leading field. With the last flag
        /// set, only input rows whose MatchCode is non-empty are read, and the match code and
        /// status updates are restricted the same way.
        /// </summary>
        public bool MatchOnDebtorCodeMatchCodeFCCurrencyCode_OpenAmountOnlyIfMatchCodeNotEmpty_6()
        {
            return this.MatchingProcess("MatchCode", "Description", "Description", false, false, false, true, false, false, false, true) == MatchingResultEnum.MatchingOk ? true : false;
        }


        /// <summary>
        /// Same field list as method 3, but without the order-type restriction, so no order codes
        /// are required.
        /// </summary>
        public bool MatchOnDebtorCodeInvoiceNumberFCCurrencyCode_OpenAmount_7()
        {
            return this.MatchingProcess("InvoiceNumber", "InvoiceNumber", "InvoiceNumber", false, false, false, true, false, false, false, false) == MatchingResultEnum.MatchingOk ? true : false;
        }


        /// <summary>
        /// Same matching as method 7, but the original and VAT amounts are also written, using the
        /// VAT query variant.
        /// </summary>
        public bool MatchOnDebtorCodeInvoiceNumberFCCurrencyCode_OriginalAmount_OpenAmount_VATAmount_8()
        {
            return this.MatchingProcess("InvoiceNumber", "InvoiceNumber", "InvoiceNumber", true, false, false, true, true, false, false, false) == MatchingResultEnum.MatchingOk ? true : false;
        }


        /// <summary>
        /// Sets orderVATAmountOnlyIfMatchCodeNotEmpty, which adds a LEFT JOIN of summed order lines
        /// to the amount query. It also filters that subquery with InvoiceNumber IS NOT NULL.
        /// </summary>
        public bool MatchOnDebtorCodeInvoiceNumberFCCurrencyCode_OriginalAmountOnlyIfMatchCodeNotEmpty_OpenAmount_VATAmountOnlyIfMatchCodeNotEmpty_9()
        {
            return this.MatchingProcess("InvoiceNumber", "InvoiceNumber", "InvoiceNumber", true, false, true, true, true, true, false, false) == MatchingResultEnum.MatchingOk ? true : false;
        }




        /// <summary>
        /// The only caller that sets openAmountMaxDueDateToLeading, so the matched entity's DueDate
        /// is replaced by the MaxDueDate column of the amount query.
        /// </summary>
        public bool MatchOnDebtorCodeInvoiceNumberFCCurrencyCodeInvoiceDate_OriginalAmount_OpenAmount_VATAmount_MaxDueDateToLeading_10()
        {
            return this.MatchingProcess("InvoiceDate, InvoiceNumber", "InvoiceDate, InvoiceNumber", "InvoiceDate, InvoiceNumber", true, false, false, true, true, false, true, false) == MatchingResultEnum.MatchingOk ? true : false;
        }




        /// <summary>
        /// The field parameters are raw SQL text, and the flags select which query variant is built
        /// and which entity properties are overwritten. Two flag pairs are rejected with
        /// NotImplementedException per item, which the item-level catch turns into a not-found
        /// count: both OnlyIfMatchCodeNotEmpty order flags together, and
        /// openAmountMaxDueDateToLeading without VATAmount.
        /// </summary>
        private MatchingResultEnum MatchingProcess(string fieldsJoin, string fieldsLeading, string fieldsLeadingSQLForMaxDueDateCalculation, bool originalAmount, bool originalAmountOnlyIfMatchCodeNotEmpty, bool orderVATAmountOnlyIfMatchCodeNotEmpty, bool openAmount, bool VATAmount, bool setMatchCodeInClosedItemsOnlyIfMatchCodeNotEmpty, bool openAmountMaxDueDateToLeading, bool openAmountOnlyIfMatchCodeNotEmpty)
        {
            decimal sumCheckOriginalAmountFC = 0;
            decimal sumCheckOpenAmountFC = 0;
            decimal sumCheckVATAmountFC = 0;
            decimal sumCheckOriginalAmountBC = 0;
            decimal sumCheckOpenAmountBC = 0;
            decimal sumCheckVATAmountBC = 0;

            // Captured once so that the remark section at the end runs whatever the matching
            // outcome was.
            bool curSessionActionActive = this._sessionAction != null;

            MatchingResultEnum curFunctReturn = MatchingResultEnum.Undefined;

            int notFoundCount = 0;

            int matchedCount = 0;

            int curRecordCounter = 0;

            IStorage curDatabase = this._db;

            var curDBConnection = curDatabase.Session();

            // Split on commas without trimming, so "InvoiceDate, InvoiceNumber" yields
            // "InvoiceDate" and " InvoiceNumber". The list drives both the NULL check and the
            // selected join columns.
            List<string> curFieldsResulting = fieldsLeadingSQLForMaxDueDateCalculation.Split(',').ToList();

            try
            {
                string curMessage = string.Empty;

                // Before any data is changed, each field is checked for NULLs across the whole
                // open item table. All offending fields are collected into one message rather than
                // stopping at the first one.
                foreach (var curField in curFieldsResulting)
                {
                    int curFieldNullCount = 0;

                    string curSQLToCheckNullValueInJoinField = "SELECT COUNT(*) AS tCount FROM t_companydata_debtoropenitem WHERE " + curField + " IS NULL ";

                    var curDataReaderToCheckNullValueInJoinField = curDatabase.ExecuteQuery(curSQLToCheckNullValueInJoinField);
                    // The null-conditional only skips Read; the GetInt32 on the next line still
                    // uses the reader directly.
                    curDataReaderToCheckNullValueInJoinField?.Read();

                    curFieldNullCount = curDataReaderToCheckNullValueInJoinField.GetInt32(0);

                    if (curFieldNullCount != 0)
                    {
                        var curFieldsWithNullValue = new List<string>();

                        string curSQLFieldsWithNullValue = "SELECT DISTINCT `Code` FROM `t_companydata_debtoropenitem` WHERE " + curField + " IS NULL";

                        var curDataReaderFieldsWithNullValues = curDatabase.ExecuteQuery(curSQLFieldsWithNullValue);

                        while (curDataReaderFieldsWithNullValues.Read())
                        {
                            curFieldsWithNullValue.Add(curDataReaderFieldsWithNullValues.GetString(0));
                        }

                        // Produces a list such as 'D1', 'D2' of the distinct Codes whose field is
                        // NULL, for the translated message. Its placeholders are the NULL count,
                        // the field name and this list.
                        string curDebtorCodesAsStringWithEmptyValue = string.Join(", ", curFieldsWithNullValue.Select(i => $"'{i}'"));

                        curMessage += string.Format(

                            LanguageManager.GetTranslatedItem((LanguageItems languageItems) => languageItems.PostImportActionUnexpectedNullValueInProperty, LanguageSetter.GlobalLanguageCode),

                            curFieldNullCount, curField, curDebtorCodesAsStringWithEmptyValue);
                    }
                }

                // This exception is raised before the transaction starts and outside the later
                // catch, so it reaches the caller instead of becoming EndedWithError.
                if (curMessage.Length > 0)
                {
                    throw new Exception(curMessage);
                }
            }
            catch
            {
                throw;
            }


            // Everything from here to the commit runs in one transaction. Any exception that
            // escapes the per-item catches rolls back all items processed so far.
            curDBConnection.BeginTransaction();

            try
            {
                #region Iterate Input


                // Example for method 7: curFieldsResulting is ["InvoiceNumber"] and fieldsLeading
                // is "InvoiceNumber", which gives "t.InvoiceNumber, t.InvoiceNumber".
                string curSQLJoinField = $"{string.Join(", ", curFieldsResulting.Select(i => $"t.{i}"))}, t.{fieldsLeading}";

                // Reads every item with Status_In 'O' and numbers the rows through a MySQL user
                // variable reset by the CROSS JOIN. ERC is 1 for base-currency items and otherwise
                // the latest currency rate valid on or before InvoiceDate. The sign column is -1
                // for credit transactions. The inner joins drop items whose transaction type,
                // document type or currency has no matching row.
                string curSQLInput = ("SELECT @row_num := @row_num + 1 AS RowNumber, " + curSQLJoinField + ", t.`Code`, t.`CompanyDataInvoicesBaseId`, t.`CompanyDataTransactionLinesBaseId`, " + "(CASE WHEN tCurrency.`Code` = tCurrency.`BaseCurrencyCode` THEN 1 ELSE (select `ExchRate` from `t_companydata_currencyrate` WHERE `CurrencyCode` = t.`FCCurrencyCode_In` AND `ValidFrom` <= t.`InvoiceDate` ORDER BY `ValidFrom` DESC LIMIT 1) END) AS `ERC`, ") + "(CASE WHEN t.`TransactionTypeIsDefinedAsCreditTransaction_In` = True THEN -1 ELSE 1 END) AS `NegativeSignTransactionIsCreditTransaction` " + "FROM `t_companydata_debtoropenitem` AS t " + "INNER JOIN `t_companydata_transactiontype` AS tTransactionType ON t.`TransactionType` = tTransactionType.`Code` " + "INNER JOIN `t_companydata_documenttype` AS tDocumentType ON tTransactionType.`DocumentType` = tDocumentType.`Code` " + "INNER JOIN `t_companydata_currency` AS tCurrency ON t.`Currency_In` = tCurrency.`Code` " + "CROSS JOIN (SELECT @row_num := 0) AS c " + "WHERE t.`Status_In` = 'O' ";

                // Restricts the input to rows with a non-empty MatchCode. The same flag also
                // narrows the match code and status updates further down.
                if (openAmountOnlyIfMatchCodeNotEmpty)
                {
                    curSQLInput += " AND t.`MatchCode` <> ''";
                }

                using (var curDataReaderInput = curDatabase.ExecuteQuery(curSQLInput))
                {
                    while (curDataReaderInput.Read())
                    {
                        curRecordCounter++;

                        // Updates the progress text only every 100 records, at 100, 200 and so on,
                        // to limit UI calls on large inputs.
                        if (curRecordCounter % 100 == 0)
                        {
                            ManageProgress.SetCurrentAction(String.Format("Iterate Input - Record: {0:d}", curRecordCounter));
                        }

                        // Doubles embedded single quotes so the Code can be used as an SQL string
                        // literal; for example, O'Neil becomes 'O''Neil'.
                        string curSQLLeadingCode = "'" + ((string)curDataReaderInput["Code"]).Replace("'", "''") + "'";

                        DebtorOpenItem curNewDebtorOpenItem = null;

                        #region find leading item 

                        // Any exception during the lookup of the 'L' item counts the input row as
                        // not found and moves on to the next row without touching it.
                        try
                        {
                            //optional dementions of query e.g. orders search give SQL string of orders

                            string curSQLForDebtorOpenItem = "SELECT `Code` FROM `t_companydata_debtoropenitem`" + " WHERE `Code`= (SELECT `Code` FROM `t_companydata_debtoropenitem` WHERE " + curSQLJoinField + " = " + curSQLLeadingCode + " " + fieldsJoin + " " + "AND `Status` IN ('L') LIMIT 1)";

                            // The inner SELECT picks the first Status 'L' row meeting the
                            // join-field condition plus the fieldsJoin text, and the outer SELECT
                            // returns its Code. The entity is then loaded through the ORM session
                            // by that Code.
                            using (var curDataReaderCode = curDatabase.ExecuteQuery(curSQLForDebtorOpenItem))
                            {
                                curDataReaderCode.Read();

                                curNewDebtorOpenItem = curDBConnection.GetEntities<DebtorOpenItem>(null).Where(i => i.Code == curDataReaderCode["Code"].ToString()).FirstOrDefault();
                            }
                        }
                        catch
                        {
                            notFoundCount++;
                            continue;
                        }

                        #endregion

                        // A lookup that succeeds but yields no entity is also counted as not
                        // found.
                        if (curNewDebtorOpenItem != null)
                        {

                            try
                            {

                                #region find OpenAmount, OriginalAmount, VATAmount ORDR

                                // Stays null when the amount query returns NULL, for example when
                                // the LEFT JOIN finds no 'F' group. A null amount is never
                                // inserted under the zero-checking handling modes.
                                decimal? curOpenAmount = null;

                                string curSQLJoin;
                                string curSQLJoinFieldsToCheckNull;

                                // Builds an optional LEFT JOIN of summed order lines keyed by open
                                // item Code. Whenever a join is added, the join fields are also
                                // required to be non-NULL in the amount subquery.
                                if (!originalAmountOnlyIfMatchCodeNotEmpty && !orderVATAmountOnlyIfMatchCodeNotEmpty)
                                {
                                    curSQLJoin = "";
                                    curSQLJoinFieldsToCheckNull = "";
                                }
                                else if (originalAmountOnlyIfMatchCodeNotEmpty && !orderVATAmountOnlyIfMatchCodeNotEmpty)
                                {
                                    // Sums only the order lines' AmountIncludingTax, per open item
                                    // Code, for lines with an InvoiceNumber that belong to the
                                    // configured order document types.
                                    curSQLJoin = "LEFT JOIN (" + "SELECT t.`Code` AS `TCodeIn`, " + "SUM(tOrderTransactionLines.`AmountIncludingTaxFC`) AS `OrderSumAmountIncludingTaxFC`, " + "SUM(tOrderTransactionLines.`AmountIncludingTaxBC`) AS `OrderSumAmountIncludingTaxBC` " + "FROM `t_companydata_transactionline` AS tOrderTransactionLines " + "INNER JOIN `t_companydata_transaction` AS tOrderTransaction ON tOrderTransactionLines.`Transaction` = tOrderTransaction.`Code` " + "INNER JOIN `t_companydata_transactiontype` AS tTransactionTypeOrderTransaction ON tOrderTransaction.`TransactionType` = tTransactionTypeOrderTransaction.`Code` " + "INNER JOIN `t_companydata_documenttype` AS tDocumentTypeOrderTransaction ON tTransactionTypeOrderTransaction.`DocumentType` = tDocumentTypeOrderTransaction.`Code` " + "INNER JOIN `t_companydata_debtoropenitem` AS t ON tOrderTransactionLines.`CompanyDataInvoicesBaseId` = t.`CompanyDataInvoicesBaseId` " + "AND tOrderTransactionLines.`CompanyDataTransactionLinesBaseId` = t.`CompanyDataTransactionLinesBaseId` " + "WHERE tOrderTransactionLines.`InvoiceNumber` <> '' " + "AND tDocumentTypeOrderTransaction.`Code` IN (" + this._orderTransactionTypeCodes + ") " + "GROUP BY t.`Code` " + ") AS `TOrderTransactionLinesSums` ON t.`Code` = TOrderTransactionLinesSums.`TCodeIn`";

                                    curSQLJoinFieldsToCheckNull = fieldsLeadingSQLForMaxDueDateCalculation;
                                }
                                else if (!originalAmountOnlyIfMatchCodeNotEmpty && orderVATAmountOnlyIfMatchCodeNotEmpty)
                                {
                                    // Same join as above, but it also sums the order lines' open
                                    // amounts.
                                    curSQLJoin = "LEFT JOIN (" + "SELECT t.`Code` AS `TCodeIn`, " + "SUM(tOrderTransactionLines.`OpenAmountFC`) AS `OrderSumOpenAmountFC`, " + "SUM(tOrderTransactionLines.`OpenAmountBC`) AS `OrderSumOpenAmountBC`, " + "SUM(tOrderTransactionLines.`AmountIncludingTaxFC`) AS `OrderSumAmountIncludingTaxFC`, " + "SUM(tOrderTransactionLines.`AmountIncludingTaxBC`) AS `OrderSumAmountIncludingTaxBC` " + "FROM `t_companydata_transactionline` AS tOrderTransactionLines " + "INNER JOIN `t_companydata_transaction` AS tOrderTransaction ON tOrderTransactionLines.`Transaction` = tOrderTransaction.`Code` " + "INNER JOIN `t_companydata_transactiontype` AS tTransactionTypeOrderTransaction ON tOrderTransaction.`TransactionType` = tTransactionTypeOrderTransaction.`Code` " + "INNER JOIN `t_companydata_documenttype` AS tDocumentTypeOrderTransaction ON tTransactionTypeOrderTransaction.`DocumentType` = tDocumentTypeOrderTransaction.`Code` " + "INNER JOIN `t_companydata_debtoropenitem` AS t ON tOrderTransactionLines.`CompanyDataInvoicesBaseId` = t.`CompanyDataInvoicesBaseId` " + "AND tOrderTransactionLines.`CompanyDataTransactionLinesBaseId` = t.`CompanyDataTransactionLinesBaseId` " + "WHERE tOrderTransactionLines.`InvoiceNumber` <> '' " + "AND tDocumentTypeOrderTransaction.`Code` IN (" + this._orderTransactionTypeCodes + ") " + "GROUP BY t.`Code` " + ") AS `TOrderTransactionLinesSums` ON t.`Code` = TOrderTransactionLinesSums.`TCodeIn`";

                                    curSQLJoinFieldsToCheckNull = fieldsLeadingSQLForMaxDueDateCalculation;
                                }
                                else
                                {
                                    // Thrown per item and caught by the item-level catch, so each
                                    // affected row is counted as not found instead of aborting the
                                    // run.
                                    throw new NotImplementedException("Not implemented combination of curOrderVATAmountOnlyIfMatchCodeNotEmpty and curOpenAmountOnlyIfMatchCodeNotEmpty");
                                }

                                string curSQLForSelectOpenAmount;

                                // Every variant sums the invoice and credit-note lines linked to
                                // this open item through the two base ids. The open amount is
                                // derived as the summed amount including tax minus the item's
                                // stored OpenAmount; for example, a line sum of 1190 and a stored
                                // amount of 1000 give 190.
                                if (VATAmount && !openAmountMaxDueDateToLeading)
                                {
                                    // Also returns the summed original amounts and derives VAT as
                                    // the amount including tax minus the original amount; for
                                    // example, 1190 - 1000 = 190.
                                    curSQLForSelectOpenAmount = "SELECT TInvoiceTransactionLinesSums.`AmountIncludingTaxFC` - t.`OpenAmountFC` AS `OpenAmountFC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxBC` - t.`OpenAmountBC` AS `OpenAmountBC`, " + "TInvoiceTransactionLinesSums.`OriginalAmountFC` AS `OrderOriginalAmountFC`, " + "TInvoiceTransactionLinesSums.`OriginalAmountBC` AS `OrderOriginalAmountBC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxFC` AS `OrderAmountIncludingTaxFC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxBC` AS `OrderAmountIncludingTaxBC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxFC` - TInvoiceTransactionLinesSums.`OriginalAmountFC` AS `OrderVATAmountFC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxBC` - TInvoiceTransactionLinesSums.`OriginalAmountBC` AS `OrderVATAmountBC`" + " FROM  t_companydata_debtoropenitem AS t" + " LEFT JOIN (" + "SELECT TTransaction.`DocumentType` AS `DocumentType`, SUM(TTransactionLines.`AmountIncludingTaxFC`) AS `AmountIncludingTaxFC`, SUM(TTransactionLines.`AmountIncludingTaxBC`) AS `AmountIncludingTaxBC`, " + "SUM(TTransactionLines.`OriginalAmountFC`) AS `OriginalAmountFC`, SUM(TTransactionLines.`OriginalAmountBC`) AS `OriginalAmountBC` FROM `t_companydata_transactionline` AS TTransactionLines " + "INNER JOIN `t_companydata_transaction` AS TTransaction ON TTransactionLines.`Transaction` = TTransaction.`Code` " + "INNER JOIN `t_companydata_transactiontype` AS TTransactionTypesDebtorOpenItem ON TTransaction.`TransactionType` = TTransactionTypesDebtorOpenItem.`Code` " + "INNER JOIN `t_companydata_documenttype` AS TDocumentTypes ON TTransaction.`DocumentType` = TDocumentTypes.`Code` " + "INNER JOIN `t_companydata_debtoropenitem` AS TDebtorOpenItems ON TDebtorOpenItems.`CompanyDataInvoicesBaseId` = TTransactionLines.`CompanyDataInvoicesBaseId` AND TDebtorOpenItems.`CompanyDataTransactionLinesBaseId` = TTransactionLines.`CompanyDataTransactionLinesBaseId` " + "WHERE (((TTransaction.`TransactionType` IN(" + this._invoiceTransactionTypeCodes + "))) OR ((TTransaction.`TransactionType` IN(" + this._creditNoteTransactionTypeCodes + ")))) AND " + "(((TTransactionLines.`InvoiceNumber`)<> '')) AND " + "(((TDebtorOpenItems.`Code`)= " + curSQLLeadingCode + ")) AND " + "(((TTransaction.`DocumentType`)In ('F','D'))) ";

                                }
                                else if (VATAmount && openAmountMaxDueDateToLeading)
                                {
                                    // Adds MaxDueDate, which takes the item's own DueDate when the
                                    // summed MaxDueDate is NULL or earlier, and the summed value
                                    // otherwise.
                                    curSQLForSelectOpenAmount = "SELECT TInvoiceTransactionLinesSums.`AmountIncludingTaxFC` - t.`OpenAmountFC` AS `OpenAmountFC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxBC` - t.`OpenAmountBC` AS `OpenAmountBC`, " + "TInvoiceTransactionLinesSums.`OriginalAmountFC` AS `OrderOriginalAmountFC`, " + "TInvoiceTransactionLinesSums.`OriginalAmountBC` AS `OrderOriginalAmountBC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxFC` AS `OrderAmountIncludingTaxFC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxBC` AS `OrderAmountIncludingTaxBC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxFC` - TInvoiceTransactionLinesSums.`OriginalAmountFC` AS `OrderVATAmountFC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxBC` - TInvoiceTransactionLinesSums.`OriginalAmountBC` AS `OrderVATAmountBC`, " + "IF (TInvoiceTransactionLinesSums.`MaxDueDate` IS NULL OR (t.`DueDate` > TInvoiceTransactionLinesSums.`MaxDueDate`), t.`DueDate`, TInvoiceTransactionLinesSums.`MaxDueDate`) AS `MaxDueDate` " + " FROM  t_companydata_debtoropenitem AS t" + " LEFT JOIN (" + "SELECT TTransaction.`DocumentType` AS `DocumentType`, SUM(TTransactionLines.`AmountIncludingTaxFC`) AS `AmountIncludingTaxFC`, SUM(TTransactionLines.`AmountIncludingTaxBC`) AS `AmountIncludingTaxBC`, " + "SUM(TTransactionLines.`OriginalAmountFC`) AS `OriginalAmountFC`, SUM(TTransactionLines.`OriginalAmountBC`) AS `OriginalAmountBC` FROM `t_companydata_transactionline` AS TTransactionLines " + "INNER JOIN `t_companydata_transaction` AS TTransaction ON TTransactionLines.`Transaction` = TTransaction.`Code` " + "INNER JOIN `t_companydata_transactiontype` AS TTransactionTypesDebtorOpenItem ON TTransaction.`TransactionType` = TTransactionTypesDebtorOpenItem.`Code` " + "INNER JOIN `t_companydata_documenttype` AS TDocumentTypes ON TTransaction.`DocumentType` = TDocumentTypes.`Code` " + "INNER JOIN `t_companydata_debtoropenitem` AS TDebtorOpenItems ON TDebtorOpenItems.`CompanyDataInvoicesBaseId` = TTransactionLines.`CompanyDataInvoicesBaseId` AND TDebtorOpenItems.`CompanyDataTransactionLinesBaseId` = TTransactionLines.`CompanyDataTransactionLinesBaseId` " + "WHERE (((TTransaction.`TransactionType` IN(" + this._invoiceTransactionTypeCodes + "))) OR ((TTransaction.`TransactionType` IN(" + this._creditNoteTransactionTypeCodes + ")))) AND " + "(((TTransactionLines.`InvoiceNumber`)<> '')) AND " + "(((TDebtorOpenItems.`Code`)= " + curSQLLeadingCode + ")) AND " + "(((TTransaction.`DocumentType`)In ('F','D'))) ";

                                }
                                else if (!VATAmount && !openAmountMaxDueDateToLeading)
                                {
                                    // Returns only the two open amount columns. This is why
                                    // originalAmount is only ever passed together with VATAmount:
                                    // the Order* columns exist only in the VAT variants.
                                    curSQLForSelectOpenAmount = "SELECT TInvoiceTransactionLinesSums.`AmountIncludingTaxFC` - t.`OpenAmountFC` AS `OpenAmountFC`, " + "TInvoiceTransactionLinesSums.`AmountIncludingTaxBC` - t.`OpenAmountBC` AS `OpenAmountBC`" + " FROM  t_companydata_debtoropenitem AS t" + " LEFT JOIN (" + "SELECT TTransaction.`DocumentType` AS `DocumentType`, SUM(TTransactionLines.`AmountIncludingTaxFC`) AS `AmountIncludingTaxFC`, SUM(TTransactionLines.`AmountIncludingTaxBC`) AS `AmountIncludingTaxBC` FROM `t_companydata_transactionline` AS TTransactionLines " + "INNER JOIN `t_companydata_transaction` AS TTransaction ON TTransactionLines.`Transaction` = TTransaction.`Code` " + "INNER JOIN `t_companydata_transactiontype` AS TTransactionTypesDebtorOpenItem ON TTransaction.`TransactionType` = TTransactionTypesDebtorOpenItem.`Code` " + "INNER JOIN `t_companydata_documenttype` AS TDocumentTypes ON TTransaction.`DocumentType` = TDocumentTypes.`Code` " + "INNER JOIN `t_companydata_debtoropenitem` AS TDebtorOpenItems ON TDebtorOpenItems.`CompanyDataInvoicesBaseId` = TTransactionLines.`CompanyDataInvoicesBaseId` AND TDebtorOpenItems.`CompanyDataTransactionLinesBaseId` = TTransactionLines.`CompanyDataTransactionLinesBaseId` " + "WHERE (((TTransaction.`TransactionType` IN(" + this._invoiceTransactionTypeCodes + "))) OR ((TTransaction.`TransactionType` IN(" + this._creditNoteTransactionTypeCodes + ")))) AND " + "(((TTransactionLines.`InvoiceNumber`)<> '')) AND " + "(((TDebtorOpenItems.`Code`)= " + curSQLLeadingCode + ")) AND " + "(((TTransaction.`DocumentType`)In ('F','D'))) ";

                                }
                                else
                                {
                                    // Reached only for openAmountMaxDueDateToLeading without
                                    // VATAmount. Like the other per-item throws, it ends up as a
                                    // not-found count.
                                    throw new NotImplementedException("Not implemented combination of curVATAmount and curOpenAmountMaxDueDateToLeading");
                                }



                                if (!string.IsNullOrEmpty(curSQLJoinFieldsToCheckNull))
                                {
                                    try
                                    {
                                        // Appended while the subquery's WHERE clause is still
                                        // open, so it narrows the transaction lines before they
                                        // are grouped.
                                        curSQLForSelectOpenAmount += "AND " + curSQLJoinFieldsToCheckNull + " IS NOT NULL ";


                                    }
                                    catch
                                    {
                                        throw;
                                    }
                                }





                                //orders if syntax for orders switched off join may cause trouble

                                curSQLForSelectOpenAmount = curSQLForSelectOpenAmount + "GROUP BY TTransaction.`DocumentType`" + ") AS TInvoiceTransactionLinesSums ON TInvoiceTransactionLinesSums.`DocumentType` = 'F' " + curSQLJoin + " " + "WHERE t.`Code` = " + curSQLLeadingCode + " " + "LIMIT 1";

                                // Closes the subquery grouped per DocumentType and joins only its
                                // 'F' row. The 'D' group is summed but never joined into the
                                // result.
                                using (var rdr = curDatabase.ExecuteQuery(curSQLForSelectOpenAmount))
                                {
                                    // If the result has no row, reading the columns below throws,
                                    // and the item is counted as not found.
                                    if (rdr != null)
                                    {
                                        rdr.Read();

                                    }

                                    // Always read, even when openAmount is false, because the
                                    // handling switch below decides on this value.
                                    curOpenAmount = this.GetDbDecimalValue(rdr, "OpenAmountFC");

                                    // Both FC and BC come from the same row, so the two currencies
                                    // stay consistent on the entity.
                                    if (openAmount == true)
                                    {
                                        decimal? curdOpenAmountBC = GetDbDecimalValue(rdr, "OpenAmountBC");

                                        curNewDebtorOpenItem.OpenAmountFC = curOpenAmount;
                                        curNewDebtorOpenItem.OpenAmountBC = curdOpenAmountBC;
                                    }

                                    // Uses the Order* columns, which are present only in the VAT
                                    // query variants.
                                    if (originalAmount == true)
                                    {
                                        decimal? curOriginalAmountFC = GetDbDecimalValue(rdr, "OrderOriginalAmountFC");

                                        decimal? curOriginalAmountBC = GetDbDecimalValue(rdr, "OrderOriginalAmountBC");



                                        curNewDebtorOpenItem.OriginalAmountFC = curOriginalAmountFC;
                                        curNewDebtorOpenItem.OriginalAmountBC = curOriginalAmountBC;
                                    }

                                    // VAT is taken directly from the derived OrderVAT columns and
                                    // is not recomputed here.
                                    if (VATAmount == true)
                                    {
                                        decimal? curVATAmountFC = GetDbDecimalValue(rdr, "OrderVATAmountFC");

                                        decimal? curVATAmountBC = GetDbDecimalValue(rdr, "OrderVATAmountBC");

                                        curNewDebtorOpenItem.VATAmountFC = curVATAmountFC;
                                        curNewDebtorOpenItem.VATAmountBC = curVATAmountBC;
                                    }

                                    // MaxDueDate exists only in the maxDueDate variant, and that
                                    // flag is only accepted together with VATAmount.
                                    if (openAmountMaxDueDateToLeading == true)
                                    {
                                        DateTime? curDueDate = rdr.GetDateTime(rdr.GetOrdinal("MaxDueDate"));

                                        curNewDebtorOpenItem.DueDate = curDueDate;
                                    }
                                }

                                #endregion

                                #region set matchcode if empty

                                int curRowsAffectedCounter = 0;

                                // Copies this open item's MatchCode into the transaction lines'
                                // MatchCodeInClosedItems, optionally only when the MatchCode is
                                // non-empty.
                                string curSQLSetMatchCodeInTransactionLines = "UPDATE (t_companydata_debtoropenitem AS t CROSS JOIN t_companydata_transactionline as TOrderTransactionLines SET TOrderTransactionLines.`MatchCodeInClosedItems` = t.`MatchCode`" + " " + "WHERE t.`Code` = " + curSQLLeadingCode;

                                if (openAmountOnlyIfMatchCodeNotEmpty == true)
                                {
                                    curSQLSetMatchCodeInTransactionLines = curSQLSetMatchCodeInTransactionLines + " AND t.`MatchCode` <> ''";
                                }

                                curSQLSetMatchCodeInTransactionLines = curSQLSetMatchCodeInTransactionLines + " LIMIT 1;";



                                try
                                {
                                    using (var Curdr = curDatabase.ExecuteQuery(curSQLSetMatchCodeInTransactionLines))
                                    {
                                        Curdr.Read();

                                        // Expects the statement to return a TRowsAffectedCounter
                                        // column. Any failure here counts as zero matched rows and
                                        // does not stop the item.
                                        curRowsAffectedCounter = Curdr.GetInt32(Curdr.GetOrdinal("TRowsAffectedCounter"));
                                    }
                                }
                                catch
                                {
                                    curRowsAffectedCounter = 0;
                                }

                                // matchedCount grows by the reported row count and shrinks by one
                                // for each insert below, so the summary shows the difference
                                // between the two.
                                matchedCount = matchedCount + curRowsAffectedCounter;


                                // Marks this open item with Status "C". Unlike the match code
                                // step, a failure here propagates to the item catch and counts the
                                // row as not found.
                                string curSQLResetStatus = "UPDATE (t_companydata_debtoropenitem AS t CROSS JOIN t_companydata_transactionline as TOrderTransactionLines SET t.`Status` = \"C\" " + "WHERE t.`Code` = " + curSQLLeadingCode;

                                if (openAmountOnlyIfMatchCodeNotEmpty == true)
                                {
                                    curSQLResetStatus = curSQLResetStatus + " AND t.`MatchCode` <> ''";
                                }

                                curSQLResetStatus = curSQLResetStatus + " LIMIT 1;";

                                curDatabase.ExecuteNonQuery(curSQLResetStatus);

                                #endregion

                                bool curHandleAsLeadingRecord = false;

                                // Decides whether the recomputed 'L' entity is inserted. An
                                // undefined enum value throws per item.
                                switch (this._leadingRecordHandeling)
                                {
                                    case LeadingRecordHandelingEnum.Default_DonT_Insert_If_Resulting_Open_Amount_Is_Zero:

                                        // 0.005 is the cut-off for zero: an open amount of 0.004
                                        // is treated as fully settled and not inserted, while
                                        // -0.005 or 0.01 are inserted. A null amount is never
                                        // inserted.
                                        if (curOpenAmount.HasValue && Math.Abs(curOpenAmount.Value) >= 0.005M)
                                        {
                                            #region insert leading record into CompanyData debtoropenitem
                                            curHandleAsLeadingRecord = true;
                                            #endregion
                                        }

                                        break;
                                    case LeadingRecordHandelingEnum.Always_Insert_In_Open_Items:

                                        curHandleAsLeadingRecord = true;

                                        break;
                                    case LeadingRecordHandelingEnum.Insert_In_Closed_Items_If_Resulting_Open_Amount_Is_Zero:

                                        // Behaves like the default for non-zero amounts. A null
                                        // amount is silently not inserted.
                                        if (curOpenAmount.HasValue && Math.Abs(curOpenAmount.Value) >= 0.005M)
                                        {
                                            #region insert leading record into CompanyData debtoropenitem
                                            curHandleAsLeadingRecord = true;
                                            #endregion
                                        }
                                        else if (curOpenAmount.HasValue)
                                        {
                                            curHandleAsLeadingRecord = false;

                                            // A zero open amount has no implementation in this
                                            // mode; the throw marks the item as not found, even
                                            // though its status update already ran inside the
                                            // transaction.
                                            throw new NotImplementedException("Function has not been implemented yet");
                                        }



                                        break;
                                    default:
                                        throw new NotImplementedException("Function has not been implemented yet");
                                }
                                #region sum
                                // Totals are added before the insert, so an item whose insert
                                // later fails is still included in the check sums shown in the
                                // remark.
                                if (originalAmount == true)
                                {
                                    sumCheckOriginalAmountFC = sumCheckOriginalAmountFC + (curNewDebtorOpenItem.OriginalAmountFC ?? 0);
                                    sumCheckOriginalAmountBC = sumCheckOriginalAmountBC + (curNewDebtorOpenItem.OriginalAmountBC ?? 0);
                                }

                                if (openAmount == true)
                                {
                                    sumCheckOpenAmountFC = sumCheckOpenAmountFC + (curNewDebtorOpenItem.OpenAmountFC ?? 0);
                                    sumCheckOpenAmountBC = sumCheckOpenAmountBC + (curNewDebtorOpenItem.OpenAmountBC ?? 0);
                                }

                                if (VATAmount == true)
                                {
                                    sumCheckVATAmountFC = sumCheckVATAmountFC + (curNewDebtorOpenItem.VATAmountFC ?? 0);
                                    sumCheckVATAmountBC = sumCheckVATAmountBC + (curNewDebtorOpenItem.VATAmountBC ?? 0);
                                }
                                #endregion


                                // Inserts the 'L' entity that was loaded and then modified in
                                // memory.
                                if (curHandleAsLeadingRecord)
                                {
                                    curDBConnection.InsertEntity<DebtorOpenItem>(curNewDebtorOpenItem);

                                    matchedCount--;
                                }

                            }

                            catch

                            {
                                // Any per-item failure after the lookup lands here. The counter
                                // feeds the NotAllCouldBeMatched result, while the transaction
                                // keeps the work already done for other rows.
                                notFoundCount++;

                                continue;
                            }

                        }
                        else
                        {
                            notFoundCount++;
                        }

                    }
                }

                #endregion

                // Committed even when some rows were not found; only exceptions outside the
                // per-item catches trigger the rollback below.
                curDBConnection.CommitTransaction();

                // Zero misses gives MatchingOk. Any miss, however many rows were matched, gives
                // NotAllCouldBeMatched.
                if (notFoundCount == 0)
                {
                    curFunctReturn = MatchingResultEnum.MatchingOk;
                }
                else
                {
                    curFunctReturn = MatchingResultEnum.NotAllCouldBeMatched;
                }
            }
            catch
            {
                // Undoes all status, match code and insert changes of this run. The remark below
                // is still written, showing the counters reached before the failure.
                curDBConnection.RollBackTransaction();

                curFunctReturn = MatchingResultEnum.EndedWithError;
            }

            #region Add Import Remark


            // Attaches the summary to the session so it appears with the import results; skipped
            // when no session action was given.
            if (curSessionActionActive)
            {
                #region check if simple Import ActionData exists

                Type curPropertyType = typeof(DebtorOpenItem);


                // Looks for an import action whose content type has the same simple type name as
                // DebtorOpenItem, so that the remark is attached to it.
                ImportType curActionData = this._sessionAction.ActionDataHolders.OfType<ImportType>().Where(delegate (ImportType curActionDataHolderLoop)
                {
                    return curActionDataHolderLoop.GetContentType().Name == curPropertyType.Name;
                }).FirstOrDefault();

                if (curActionData == null)
                {

                    // Creates a new import action when none exists. Its content type comes from
                    // the ORM registration when that is available, otherwise from the CLR type
                    // itself.
                    curActionData = this._sessionAction.CreateActionData<ImportType>(false);
                    var curOrmTypeInfo = curDatabase.OrmTypeInfoContainer.TryGetAndRegisterOrmType(curPropertyType);
                    if (curOrmTypeInfo != null)
                    {
                        curActionData.SetContentType(curOrmTypeInfo.OriginalType);
                    }
                    else
                    {
                        curActionData.SetContentType(curPropertyType);
                    }


                }
                #endregion


                // The translated template receives the number of input rows read and the net
                // matched count.
                string curMatchingProcessMessage = string.Format(

                    LanguageManager.GetTranslatedItem((LanguageItems languageItems) => languageItems.PostImportActionMatchingProcessMessage, LanguageSetter.GlobalLanguageCode),

                    curRecordCounter,
                    matchedCount


                    );

                // Only the FC totals are reported, in the order open, original, VAT. The BC totals
                // are accumulated but not shown.
                curMatchingProcessMessage += string.Format(

                    LanguageManager.GetTranslatedItem((LanguageItems languageItems) => languageItems.PostImportActionMatchingSumWriteInfoMessage, LanguageSetter.GlobalLanguageCode),

                    sumCheckOpenAmountFC,
                    sumCheckOriginalAmountFC,
                    sumCheckVATAmountFC


                    );


                // Reuses the first existing remark of the session, or creates one linked to the
                // import action.
                PostImportRemark curPostImportRemark = this._sessionAction.ActionDataHolders.OfType<PostImportRemark>().FirstOrDefault();

                if (curPostImportRemark == null)
                {
                    curPostImportRemark = this._sessionAction.CreateActionData<PostImportRemark>(curActionData, false);
                }
                // Replaces any earlier summary, so running several Match methods on one session
                // keeps only the last summary.
                curPostImportRemark.Data.SummaryData = curMatchingProcessMessage;
            }




            #endregion

            // The value is Undefined only if neither the commit path nor the rollback path ran,
            // which the try/catch above prevents.
            return curFunctReturn;
        }

        /// <summary>
        /// Returns null for DBNull so that callers can tell a missing SQL value from zero. A column
        /// name that is not in the result makes the indexer throw.
        /// </summary>
        private decimal? GetDbDecimalValue(IDataReader eDataReader, string iColumnName)
        {
            decimal? sReturn;
            if (eDataReader[iColumnName] != DBNull.Value)
            {
                sReturn = eDataReader.GetDecimal(eDataReader.GetOrdinal(iColumnName));
            }
            else
            {
                sReturn = null;
            }
            return sReturn;
        }
    }
}
