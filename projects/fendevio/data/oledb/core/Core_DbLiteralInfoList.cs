/*
 * Holds the literal descriptions an OLE DB provider reports through IDBInfo. They are kept in a
 * list sorted by DBLITERAL value, so Find can use a lower-bound binary search with the tag_less
 * comparer. CreateFromProvider builds the list: it reads all entries, inserts each in order while
 * rejecting unsupported or repeated literals, and then derives the identifier quote characters.
 * Quoting counts as supported only when both prefix and suffix come out as single characters.
 */
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System.Collections.Generic;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_DbLiteralInfoList
    {
       

        #region tag_less
        /// <summary>
        /// Orders by the integer value of DBLITERAL; the four overloads let the search compare
        /// stored entries and bare keys in either order.
        /// </summary>
        private sealed class tag_less
            : ILess2<TDBLiteralInfo, DBLITERAL>
            , ILess2_Base<TDBLiteralInfo, DBLITERAL, tagLess2_Base_ID1<TDBLiteralInfo, DBLITERAL>>
            , ILess2_Base<DBLITERAL, TDBLiteralInfo, tagLess2_Base_ID2<TDBLiteralInfo, DBLITERAL>>
            , ILess2_Base<TDBLiteralInfo, TDBLiteralInfo, tagLess2_Base_ID3<TDBLiteralInfo, DBLITERAL>>
            , ILess2_Base<DBLITERAL, DBLITERAL, tagLess2_Base_ID4<TDBLiteralInfo, DBLITERAL>>
        {
            #region bool is_less(TDBLiteralInfo info, DBLITERAL lt)
            public bool is_less(TDBLiteralInfo info, DBLITERAL lt)
            {
                return (int)info.lt < (int)lt;
            }
            #endregion

            #region bool is_less(DBLITERAL lt, TDBLiteralInfo info)
            public bool is_less(DBLITERAL lt, TDBLiteralInfo info)
            {
                return (int)lt < (int)info.lt;
            }
            #endregion

            #region bool is_less(DBLITERAL lt1, DBLITERAL lt2)
            public bool is_less(DBLITERAL lt1, DBLITERAL lt2)
            {
                return (int)lt1 < (int)lt2;
            }
            #endregion

            #region bool is_less(TDBLiteralInfo info1, TDBLiteralInfo info2)
            public bool is_less(TDBLiteralInfo info1, TDBLiteralInfo info2)
            {
                return (int)info1.lt < (int)info2.lt;
            }
            #endregion
        };
        private static readonly Core_DbLiteralInfoList.tag_less sm_Less = new Core_DbLiteralInfoList.tag_less();
        #endregion

        #region ctor()
        private Core_DbLiteralInfoList(int reserve)
        {
            m_Items = new List<TDBLiteralInfo>(reserve);
        }
        #endregion

        #region static Core_DbLiteralInfoList CreateFromProvider(...)
        /// <summary>
        /// A null IDBInfo or a null value array gives an empty list whose quote prefix and suffix
        /// stay null.
        /// </summary>
        public static Core_DbLiteralInfoList CreateFromProvider(OleDbConnection ownerConnection, IComApiProvider comApiProvider, IDBInfo pIDBInfo)
        {
            if (pIDBInfo == null)
            {
                return new Core_DbLiteralInfoList(0);
            }

            TDBLiteralInfo[] arr;
            using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
            using (TDBLiteralInfo_Buffer llBuffer = TDBLiteralInfo_Buffer.Create(call_ctx, pIDBInfo))
            {
                // The result of creating the buffer is checked on the call context before any
                // values are read.
                OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_get_dbliteral_list__by_reason_1);
                arr = llBuffer.GetValues();
            }

            if (arr == null)
            {
                return new Core_DbLiteralInfoList(0);
            }

            Core_DbLiteralInfoList ret = new Core_DbLiteralInfoList(arr.Length);

            for (int i = 0, imax = arr.Length; i != imax; ++i)
            {
                ret.Helper__AddLiteral(arr[i]);
            }

            string lit_QP = ret.Helper__GetLiteralValue(DBLITERAL.DBLITERAL_QUOTE_PREFIX, string.Empty, string.Empty);
            // A missing suffix entry falls back to the prefix, and a literal with a null value
            // becomes an empty string. For example, prefix "[" and suffix "]" are stored as they
            // are, and a single double quote as prefix with no suffix entry is used for both. A
            // missing prefix gives "", whose length is 0, so nothing is stored and
            // HasSupportForQuotedIdentifier returns false.
            string lit_QS = ret.Helper__GetLiteralValue(DBLITERAL.DBLITERAL_QUOTE_SUFFIX, lit_QP, string.Empty);

            if (lit_QP.Length == 1 && lit_QS.Length == 1)
            {
                ret.m_Data__QuotePrefix = lit_QP;
                ret.m_Data__QuoteSuffix = lit_QS;
            }

            return ret;
        }
        #endregion

        #region helper methods
        #region void Helper__AddLiteral(TDBLiteralInfo info)
        /// <summary>
        /// Raises an OleDbException with E_FAIL for an entry the provider marks unsupported, or for
        /// a literal already in the list. Otherwise it inserts at the lower-bound position, keeping
        /// the list ascending by literal value.
        /// </summary>
        private void Helper__AddLiteral(TDBLiteralInfo info)
        {
            // невозможный случай
            if (!info.fSupported)
            {
                OleDbException e = new OleDbException(HResultCode.E_FAIL, ErrSourceID.Core_DbLiteralInfoList, ErrMessageID.cn_err__bug_check__get_unsupported_dbliteral_1);
                e.push(info.lt).raise();
            }

            // поиск vs std::lower_bound + отладка несколькоразового добавления
            // т.е. std::binary_search + std::less + insert
            SearchResult<int> sr = LowerSearch.Exec(m_Items, info.lt, sm_Less);
            if (sr.result)
            {
                OleDbException e = new OleDbException(HResultCode.E_FAIL, ErrSourceID.Core_DbLiteralInfoList, ErrMessageID.cn_err__bug_check__multiple_def_of_dbliteral_1);
                e.push(info.lt).raise();
            }

            // вставка
            m_Items.Insert(sr.position, info);
        }
        #endregion

        #region string Helper__GetLiteralValue(...)
        /// <summary>
        /// Tells apart a literal that is absent and one that is present with a null value, letting
        /// the caller choose the result for each case.
        /// </summary>
        private string Helper__GetLiteralValue(DBLITERAL lt, string value_for_unk_literal, string value_for_null_literal)
        {
            TDBLiteralInfo info = Find(lt);

            // не определен литерал
            if (info == null)
            {
                return value_for_unk_literal;
            }

            // определен, но значение nullptr
            if (info.LiteralValue == null)
            {
                return value_for_null_literal;
            }

            // определен
            return info.LiteralValue;
        }
        #endregion
        #endregion

        public int Count
        {
            get { return m_Items.Count; }
        }

        /// <summary>
        /// Indexes follow the sorted order, not the order in which the provider returned the
        /// entries.
        /// </summary>
        public TDBLiteralInfo this[int index]
        {
            get { return m_Items[index]; }
        }

        /// <summary>
        /// Returns null when the literal is absent; sr.result true means the entry at sr.position
        /// holds exactly this literal.
        /// </summary>
        public TDBLiteralInfo Find(DBLITERAL lt)
        {
            SearchResult<int> sr = LowerSearch.Exec(m_Items, lt, sm_Less);
            if (!sr.result)
            {
                return null;
            }
            return m_Items[sr.position];
        }

        public string Get__QuotePrefix()
        {
            return m_Data__QuotePrefix;
        }
        public string Get__QuoteSuffix()
        {
            return m_Data__QuoteSuffix;
        }

        /// <summary>
        /// True only when CreateFromProvider found a single-character prefix and suffix; the suffix
        /// is always set together with the prefix.
        /// </summary>
        public bool HasSupportForQuotedIdentifier()
        {
            return m_Data__QuotePrefix != null;
        }

        #region fields
        private List<TDBLiteralInfo> m_Items;
        private string m_Data__QuotePrefix;
        private string m_Data__QuoteSuffix;
        #endregion
    }
}
