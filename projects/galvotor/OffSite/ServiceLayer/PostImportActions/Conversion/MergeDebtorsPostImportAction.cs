/*
 * Merges duplicate debtors after an import. Debtors sharing the same CodeOriginal are grouped, one
 * per group is kept, and the rest are folded into it with raw SQL. The kept debtor is the one with
 * the earliest LastUpdatedOn, where a missing value counts as the current time. For every other
 * debtor in the group, each listed table/column pair is updated to point at the kept code, and
 * then its DebtorContact rows and its own Debtor row are deleted. Row counts are summed and logged
 * at the end; any exception is logged and rethrown.
 */
using galvotor.CompanyData.Model;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Logging;
using galvotor.Library.Mapping;
using galvotor.OffSite.ServiceLayer.PostImportActions.Base;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using galvotor.Library.BaseObjects;
using IQToolkit.Data;
using System.Linq.Expressions;

namespace galvotor.OffSite.ServiceLayer.PostImportActions.Conversion
{
    [LanguageDisplayName("Merge debtors post import action")]
    public class MergeDebtorsPostImportAction : PostImportActionBase
    {
        #region ctor
        public MergeDebtorsPostImportAction() : base()
        {
        }
        #endregion ctor

        #region Properties
        public override MappingContainer Mapping
        {
            get
            {
                if (_Mapping == null)
                {
                    // Created on first read as a TABLE container named after this property's full
                    // path, and stored in the protected base field.
                    _Mapping = CreateMappingContainer(ReflectionHelper.PropertyNameWithFullPathFromExpr(() => Mapping), MappingContainerTypeEnum.TABLE);
                }
                return _Mapping;
            }

            set
            {
                _Mapping = value;
            }
        }

        #endregion Properties

        #region Methods

        public override void ExecutePostImport()
        {
            int rowsAffected = 0;
            int debtorContactRowsAffected = 0;
            // Table names come from the ORM type registry rather than literals; see
            // GetTableNameByType.
            string debtorTableName = GetTableNameByType<Debtor>();
            string debtorPrimColumnName = "DebtorPrim";
            string debtorCodeColumnName = "DebtorCode";
            string parentDebtorColumnName = "ParentDebtorCode";
            string invoiceDebtorColumnName = "InvoiceDebtorCode";
            // Each pair is (table, column holding a debtor code). These nine references are
            // redirected from a removed debtor to the kept one, including Debtor.ParentDebtorCode,
            // so debtors whose parent was removed now point at the kept debtor.
            List<KeyValuePair<string, string>> tableKeyColumns = new List<KeyValuePair<string, string>>();
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorOpenItem>(), debtorCodeColumnName));
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorClosedItem>(), debtorCodeColumnName));
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorInvoice>(), debtorCodeColumnName));
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorAddress>(), debtorCodeColumnName));
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorTransaction>(), debtorCodeColumnName));
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<Debtor>(), parentDebtorColumnName));
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorOpenItem>(), invoiceDebtorColumnName));
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorClosedItem>(), invoiceDebtorColumnName));
            tableKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorInvoice>(), invoiceDebtorColumnName));
            // Rows matched by these pairs are deleted rather than redirected for each removed
            // debtor.
            List<KeyValuePair<string, string>> contactKeyColumns = new List<KeyValuePair<string, string>>();
            contactKeyColumns.Add(GetKeyValuePair(GetTableNameByType<DebtorContact>(), debtorCodeColumnName));
            var session = _ContractDatabase.Session();
            try
            {
                // group by original code and count grouped codes
                IQueryable<Debtor> query = session.GetEntities<Debtor>();
                // Grouping and counting run as one query, and only keys seen more than once are
                // enumerated: for example, CodeOriginal values X, X, Y yield just X with Count 2.
                IQueryable<IGrouping<string, Debtor>> debtorQueryGrouping = query.GroupBy(p => p.CodeOriginal);
                // select original code and count of grouped codes
                var queryResult = debtorQueryGrouping.Select(p => new { _groupedDebtor = p, _count = p.Count() });
                // select items with count > 1
                var queryFilteredCount = queryResult.Where(p => p._count > 1);

                foreach (var queryItem in queryFilteredCount.Select(p=> new {CodeOriginal = p._groupedDebtor.Key, Count =  p._count}))
                {
                    IQueryable<Debtor> debtorQueryByOriginalCode = session.GetEntities<Debtor>();
                    // A null CodeOriginal collects debtors that have no original code, and those
                    // are never merged.
                    if (queryItem.CodeOriginal == null)
                    {
                        continue;
                    }
                    // Copied to a local so the Where predicate compares against this iteration's
                    // key.
                    string codeOriginalFromQueryItem = queryItem.CodeOriginal;
                    var debtorsWithSameOriginalCode = debtorQueryByOriginalCode.Where(p => p.CodeOriginal == codeOriginalFromQueryItem);

                    // Starting at DateTime.MaxValue lets the first timestamp replace it. For
                    // example, with D1 updated at t5, D2 at t3 and D3 null, D1 is taken first,
                    // then D2 replaces it because t3 < t5. D3 counts as the current time, which is
                    // later than both, so D2 is kept. Because the comparison is strict, a tie
                    // keeps the debtor enumerated first.
                    DateTime dateTimeMax = DateTime.MaxValue;
                    string debtorCodeWithOldestCreationDate = string.Empty;

                    foreach (Debtor debtorItem in debtorsWithSameOriginalCode)
                    {
                        DateTime dateTimeCheck = debtorItem.LastUpdatedOn ?? DateTime.Now;
                        if(dateTimeCheck < dateTimeMax)
                        {
                            debtorCodeWithOldestCreationDate = debtorItem.Code;
                            dateTimeMax = dateTimeCheck;
                        }
                    }

                    IQueryable<Debtor> debtorQueryByDebtorWithOldestCreationDate = debtorsWithSameOriginalCode;
                    // Re-reads the kept debtor as an entity. If no debtor matched, the code stays
                    // empty, this returns null, and the group is left untouched.
                    Debtor debtorEntityWithOldestCreationDate = debtorQueryByDebtorWithOldestCreationDate.Where(p => p.Code == debtorCodeWithOldestCreationDate).FirstOrDefault();

                    if (debtorEntityWithOldestCreationDate != null)
                    {
                        IQueryable<DebtorContact> debtorContactQueryByCode = session.GetEntities<DebtorContact>();
                        if (debtorContactQueryByCode.Where(p => p.Code == debtorEntityWithOldestCreationDate.Contact1Code).FirstOrDefault() == null)
                        {
                            IQueryable<DebtorContact> debtorCOntactQueryByCode2 = session.GetEntities<DebtorContact>();
                            debtorCOntactQueryByCode2.Where(p => p.Code == debtorEntityWithOldestCreationDate.Contact2Code).FirstOrDefault();
                        }

                        // debtorsWithSameOriginalCode is a query, so this loop enumerates it
                        // again; the kept debtor is skipped by comparing codes.
                        foreach (Debtor debtorItem in debtorsWithSameOriginalCode)
                        {
                            if (debtorEntityWithOldestCreationDate.Code != debtorItem.Code)
                            {
                                foreach (KeyValuePair<string, string> keyPairItem in tableKeyColumns)
                                {
                                    // Issues one UPDATE per pair, for example setting
                                    // InvoiceDebtorCode to 'D2' wherever it is 'D1' in the
                                    // DebtorInvoice table.
                                    rowsAffected += ExecuteSqlStatement(session, keyPairItem.Key, keyPairItem.Value, debtorEntityWithOldestCreationDate.Code, debtorItem.Code);
                                }

                                foreach (KeyValuePair<string, string> contactKeyPairItem in contactKeyColumns)
                                {
                                    // Removes contacts linked to the removed debtor's code; these
                                    // are counted separately from the redirected rows.
                                    debtorContactRowsAffected += ExecuteSqlStatement(session, contactKeyPairItem.Key, contactKeyPairItem.Value, debtorItem.Code);
                                }

                                // Deletes the removed debtor itself by matching its code in
                                // DebtorPrim; this count is added to the contact deletion total.
                                debtorContactRowsAffected += ExecuteSqlStatement(session, debtorTableName, debtorPrimColumnName, debtorItem.Code);
                            }
                        }
                    }
                }

                {
                    var withBlock = Logger.Instance;
                    // Both totals are reported once, after all groups have been processed.
                    string message = $"Finished merging debtors. {rowsAffected} rows were affected in tables referencing the debtors table. {debtorContactRowsAffected} rows deleted in table debtorcontact.";
                    AddSavedType<Debtor>(false);
                    withBlock.Info(message);
                }
            }
            catch
            {
                Logger.Instance.Debug("Error on deleting AdditionalData data from source database");
                // throw; rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        private KeyValuePair<string, string> GetKeyValuePair(string key, string value)
        {
            KeyValuePair<string, string> keyPair = new KeyValuePair<string, string>(key, value);
            return keyPair;
        }

        private string GetTableNameByType<T>()
        {
            // Gets the ORM type info for T, registering it if needed, and returns its mapped table
            // name.
            return _ContractService.OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T)).TableName;
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles single quotes so a code such as AB'1 stays inside the literal as 'AB''1';
            // null stays null and interpolates as an empty string, giving ''.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Sets columnName to the new code wherever it holds the old one in tableName, and returns
        /// the affected-row count reported by the database.
        /// </summary>
        private int ExecuteSqlStatement(IDbEntityProvider session, string tableName, string columnName, string newDebtorCode, string oldDebtorCode)
        {
            // Updates the progress text shown for the current step before each statement runs.
            ManageProgress.SetCurrentAction("Reconnect debtor table: " + tableName);
            string sqlCommand = $@"UPDATE {tableName} SET {columnName} = '{EscapeSqlValue(newDebtorCode)}' WHERE {columnName} = '{EscapeSqlValue(oldDebtorCode)}'";
            int rowsAffected = session.ExecuteCommand(sqlCommand);

            Logger.Instance.Debug($"Updated column {columnName} in table {tableName}. {rowsAffected} Rows affected.");

            return rowsAffected;
        }

        /// <summary>
        /// This overload takes a single code and deletes rows instead of updating them; the table
        /// and column names go into the statement as given, and only the code is escaped.
        /// </summary>
        private int ExecuteSqlStatement(IDbEntityProvider session, string tableName, string columnName, string debtorCodeToDelete)
        {
            ManageProgress.SetCurrentAction("Delete table: " + tableName);
            string sqlCommand = $@"DELETE FROM {tableName} WHERE {columnName} = '{EscapeSqlValue(debtorCodeToDelete)}'";
            int rowsAffected = session.ExecuteCommand(sqlCommand);
            Logger.Instance.Debug($"Deleted {rowsAffected} from table {tableName}.");
            return rowsAffected;
        }
        #endregion Methods
    }
}
