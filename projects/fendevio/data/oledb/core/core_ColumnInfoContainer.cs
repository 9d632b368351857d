/*
 * Builds the reader's column list from a provider's IColumnsInfo. It skips a leading self-bookmark
 * column, requires the remaining ordinals to run 1, 2, 3 and so on, and can keep only the
 * requested column IDs. Name lookup uses two sorted indexes built on first use, one exact and one
 * inexact. Each index entry records the first and last column sharing a name, and the columns with
 * that name are chained in column order through m_iNextExact or m_iNextInExact. The indexes and
 * the schema table are each built once under a lock on m_Columns and published with
 * Interlocked.Exchange, so readers only take the lock when the field is still null.
 */
using System;
using System.Data;
using System.Threading;

using fendevio.lib.structure;

using fendevio.lib.com;
using HResultCode_Extensions = fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core
{
    internal class Core_ColumnInfoContainer
    {
        /// <summary>
        /// Sized to the provider's column count; m_cColumns can end smaller when the bookmark
        /// column is skipped or the list is filtered.
        /// </summary>
        private readonly tag_item[] m_Columns;
        private int m_cColumns;

        /// <summary>
        /// m_iColumn__Last lets a new duplicate be linked to the end of the chain without walking
        /// the chain.
        /// </summary>
        private struct tag_idx_item
        {
            public int m_iColumn__First;
            public int m_iColumn__Last;
            public tag_idx_item(int iColumn)
            {
                m_iColumn__First = iColumn;
                m_iColumn__Last = iColumn;
            }
        }

        private sealed class tagExactComparer : tagBaseComparer
        {
            public tagExactComparer(Core_ColumnInfoContainer Container) : base(Container)
            {
            }

            public override int Compare(string name1, string name2)
            {
                return Structure_ADP.CompareName__Exact(name1, name2);
            }
        }

        private sealed class tagInExactComparer : tagBaseComparer
        {
            public tagInExactComparer(Core_ColumnInfoContainer Container) : base(Container)
            {
            }

            public override int Compare(string name1, string name2)
            {
                return Structure_ADP.CompareName__InExact(name1, name2);
            }
        }

        /// <summary>
        /// Holds the sorted index itself along with the name comparison. m_Indexes is sized from
        /// the container's m_cColumns at construction, so the comparer must be created after all
        /// columns are added; it stays null for an empty container. Entries compare by the name of
        /// their first column.
        /// </summary>
        private abstract class tagBaseComparer : IComparer2<tag_idx_item, string>
        {
            public readonly tag_idx_item[] m_Indexes;
            public int m_cIndexes = 0;
            private readonly Core_ColumnInfoContainer m_Container;

            public abstract int Compare(string name1, string name2);

            public tagBaseComparer(Core_ColumnInfoContainer Container)
            {
                m_Container = Container;

                if (Container.m_cColumns != 0)
                {
                    m_Indexes = new tag_idx_item[Container.m_cColumns];
                }
            }

            public int Compare(tag_idx_item idx1, tag_idx_item idx2)
            {
                string strName1 = Helper__GetColumnName(idx1.m_iColumn__First);
                string strName2 = Helper__GetColumnName(idx2.m_iColumn__First);
                return Compare(strName1, strName2);
            }

            public int Compare(string name, tag_idx_item idx)
            {
                return Compare(name, Helper__GetColumnName(idx.m_iColumn__First));
            }

            public int Compare(tag_idx_item idx, string name)
            {
                return Compare(Helper__GetColumnName(idx.m_iColumn__First), name);
            }

            private string Helper__GetColumnName(int iColumn)
            {
                return m_Container[iColumn].m_Name;
            }
        }

        /// <summary>
        /// A next index of -1 ends a chain of columns with the same name.
        /// </summary>
        private struct tag_item
        {
            public Core_ColumnInfo m_Column;
            public int m_iNextExact;
            public int m_iNextInExact;
        }




        public Core_ColumnInfoContainer(int count)
        {
            m_Columns = new tag_item[count];
        }




        /// <summary>
        /// Queries for IColumnsInfo and raises an error if the query fails or returns a null
        /// pointer. It then reads the column info and checks the call result through
        /// Dangerous__ProcessResult_And_Throw before taking the values.
        /// </summary>
        public static Core_ColumnInfoContainer Create(
            t_com_call_ctx_std call_ctx,
            t_com_ptr_wrapper spUnk,
            ErrSourceID op_src_id,
            OleDbConnection Connection2,
            tagDBID[] ReqColumnList
        )
        {
            TDBColumnInfo[] NativeColumns;
            using (IColumnsInfo spIColumnsInfo = IColumnsInfo.FromComponent(spUnk, out HResultCode hresult))
            {
                if (HResultCode_Extensions.HResultCode_Methods.failed(hresult))
                {
                    ThrowError.CantQueryInterface(op_src_id, "IColumnsInfo", hresult);
                }
                if (spIColumnsInfo.IsInvalid)
                {
                    ThrowError.QueryInterfaceReturnNullPtr(op_src_id, "IColumnsInfo", hresult);
                }

                using (TDBColumnInfo_Buffer pColumnInfoBuffer = TDBColumnInfo_Buffer.Create(call_ctx, spIColumnsInfo))
                {
                    OleDbConnection.Dangerous__ProcessResult_And_Throw(
                        call_ctx,
                        Connection2,
                        op_src_id,
                        ErrMessageID.data_reader__get_column_info__by_reason_1
                    );

                    NativeColumns = pColumnInfoBuffer.GetValues();
                }
            }

            int cNativeColumns = NativeColumns.Length;

            // iFirstOrdinal moves past element 0 when that element has ordinal 0 and is
            // DBCOLUMN_SELFBOOKMARK, so the bookmark column is never added.
            int iFirstOrdinal = NumericLimits.GetZeroValue(cNativeColumns);
            if (cNativeColumns > 0)
            {
                TDBColumnInfo FirstNativeColumn = NativeColumns[iFirstOrdinal];
                if (FirstNativeColumn.iOrdinal == UIntPtr.Zero)
                {
                    if (FirstNativeColumn.columnid.IsEqual(StdDBID.DBCOLUMN_SELFBOOKMARK))
                    {
                        iFirstOrdinal += 1;
                    }
                }
            }

            Core_ColumnInfoContainer  Container = new Core_ColumnInfoContainer(cNativeColumns);

            // The expected ordinal starts at 1 and advances with i. With a bookmark, elements 1
            // and 2 must carry ordinals 1 and 2. Without one, element 0 must carry ordinal 1, so a
            // non-bookmark column at ordinal 0 raises the wrong-ordinal error.
            ulong ui8Ordinal = UIntPtrUtils.ToNumeric(UIntPtr.Zero) + 1;
            for (int i = iFirstOrdinal; i != cNativeColumns; i += 1, ui8Ordinal += 1)
            {
                TDBColumnInfo NativeColumn = NativeColumns[i];

                if (UIntPtrUtils.ToNumeric(NativeColumn.iOrdinal) != ui8Ordinal)
                {
                    OleDbException exOrdinal = new OleDbException(
                        HResultCode.E_FAIL, op_src_id,
                        ErrMessageID.column_err__native_info__wrong_ordinal_4
                    );

                    exOrdinal.push(i).push(NativeColumn.Name).push(NativeColumn.iOrdinal).push(ui8Ordinal);
                    exOrdinal.raise();
                }

                Core_ColumnInfo Column = null;

                // Any exception while building the column is wrapped in an OleDbException that
                // adds the column's ordinal and name.
                try
                {
                    Column = new Core_ColumnInfo(NativeColumn);
                }
                catch (Exception ex1)
                {
                    OleDbException ex2 = new OleDbException(ex1);
                    ex2.add_error(HResultCode.E_FAIL, op_src_id, ErrMessageID.column_err__native_info__failed_to_process_2);
                    ex2.push(NativeColumn.iOrdinal).push(NativeColumn.Name);
                    ex2.raise();
                }

                // A null list keeps every column. Otherwise a column is kept once if its ID
                // matches any requested ID, and the container follows provider order, not the
                // order of the request list.
                if (ReqColumnList == null)
                {
                    Container.Add(Column);
                }
                else
                {
                    for (int j = 0, ReqColumCount = ReqColumnList.Length; j != ReqColumCount; j += 1)
                    {
                        if (Column.m_ColumnID.IsEqual(ReqColumnList[j]))
                        {
                            Container.Add(Column);
                            break;
                        }
                    }
                }
            }

            return Container;
        }

        private void Add(Core_ColumnInfo Column)
        {
            m_Columns[m_cColumns].m_Column = Column;
            m_Columns[m_cColumns].m_iNextExact = -1;
            m_Columns[m_cColumns].m_iNextInExact = -1;
            m_cColumns += 1;
        }

        public int Count
        {
            get { return m_cColumns; }
        }

        /// <summary>
        /// The index is a position in the container, not the provider ordinal.
        /// </summary>
        public Core_ColumnInfo this[int index]
        {
            get { return m_Columns[index].m_Column; }
        }

        public int GetNextExact(int index)
        {
            return m_Columns[index].m_iNextExact;
        }

        public int GetNextInExact(int index)
        {
            return m_Columns[index].m_iNextInExact;
        }




        /// <summary>
        /// Returns the lowest position whose name matches, or -1. Later matches are reached through
        /// GetNextExact until it returns -1.
        /// </summary>
        public int ExactSearch(string name)
        {
            if (m_ExactComparer == null)
            {
                Helper__BuildExactIndex();
            }

            SearchResult<int> ret = LowerSearch.Exec(
                m_ExactComparer.m_Indexes, m_ExactComparer.m_cIndexes, name, m_ExactComparer
            );
            if (ret.result)
            {
                return m_ExactComparer.m_Indexes[ret.position].m_iColumn__First;
            }

            return -1;
        }

        public int InExactSearch(string name)
        {
            if (m_InExactComparer == null)
            {
                Helper__BuildInExactIndex();
            }

            SearchResult<int> ret = LowerSearch.Exec(
                m_InExactComparer.m_Indexes, m_InExactComparer.m_cIndexes, name, m_InExactComparer
            );
            if (ret.result)
            {
                return m_InExactComparer.m_Indexes[ret.position].m_iColumn__First;
            }

            return -1;
        }

        /// <summary>
        /// Returns true only when exactly one column has this ID. When a second match is found,
        /// both positions are reported and the result is false. With no match, both positions stay
        /// -1.
        /// </summary>
        public bool FindOrdinal(ref tagDBID columnID, out int firstIndex, out int secondIndex)
        {
            firstIndex = -1;
            secondIndex = -1;

            for (int i = 0, count = m_cColumns; i != count; i += 1)
            {
                if (m_Columns[i].m_Column.m_ColumnID.IsEqual(columnID))
                {
                    if (firstIndex != -1)
                    {
                        secondIndex = i;
                        return false;
                    }
                    else
                    {
                        firstIndex = i;
                    }
                }
            }

            if (firstIndex == -1)
            {
                return false; //не найден эл-т
            }

            return true;
        }




        /// <summary>
        /// These fields stay null until first use. They are written only inside the builders, while
        /// the lock is held.
        /// </summary>
        private tagExactComparer m_ExactComparer = null;
        private tagInExactComparer m_InExactComparer = null;
        private DataTable m_SchemaTable = null;

        /// <summary>
        /// Builds the schema table on first call and returns the same DataTable afterwards.
        /// </summary>
        public DataTable GetSchemaTable(ErrSourceID op_src_id)
        {
            if (m_SchemaTable == null)
            {
                Helper__BuildSchemaTable(op_src_id);
            }

            return m_SchemaTable;
        }




        /// <summary>
        /// The null check is repeated under the lock so that two threads cannot both build the
        /// index. Each column's name is searched in the part of the index built so far. A hit links
        /// the previous last column to this one; a miss inserts a new entry at the search position.
        /// Example: names X, Y, X give entries X (first 0, last 2) and Y (1), with m_iNextExact of
        /// column 0 set to 2.
        /// </summary>
        private void Helper__BuildExactIndex()
        {
            lock (m_Columns)
            {
                if (m_ExactComparer != null) { return; }

                tagExactComparer NewComparer = new tagExactComparer(this);

                for (int current = 0; current != m_cColumns; current += 1)
                {
                    m_Columns[current].m_iNextExact = -1;

                    SearchResult<int> ret = LowerSearch.Exec(
                        NewComparer.m_Indexes, NewComparer.m_cIndexes, m_Columns[current].m_Column.m_Name, NewComparer
                    );

                    if (ret.result)
                    {
                        m_Columns[NewComparer.m_Indexes[ret.position].m_iColumn__Last].m_iNextExact = current;
                        NewComparer.m_Indexes[ret.position].m_iColumn__Last = current;
                    }
                    else
                    {
                        // Shifts the entries at and after the insertion point up by one slot.
                        // There is always room, because the index can hold one entry per column.
                        for (int i = NewComparer.m_cIndexes; i != ret.position; i -= 1)
                        {
                            NewComparer.m_Indexes[i] = NewComparer.m_Indexes[i - 1];
                        }
                        NewComparer.m_Indexes[ret.position] = new tag_idx_item(current);
                        NewComparer.m_cIndexes += 1;
                    }
                }

                // The comparer is published only after it is fully built, so ExactSearch's check
                // without a lock sees either null or a complete index.
                Interlocked.Exchange(ref m_ExactComparer, NewComparer);
            }
        }

        /// <summary>
        /// Works like the exact builder, but uses the inexact name comparison and links through
        /// m_iNextInExact.
        /// </summary>
        private void Helper__BuildInExactIndex()
        {
            lock (m_Columns)
            {
                if (m_InExactComparer != null) { return; }

                tagInExactComparer NewComparer = new tagInExactComparer(this);

                for (int current = 0; current != m_cColumns; current += 1)
                {
                    m_Columns[current].m_iNextInExact = -1;

                    SearchResult<int> ret = LowerSearch.Exec(
                        NewComparer.m_Indexes, NewComparer.m_cIndexes, m_Columns[current].m_Column.m_Name, NewComparer
                    );

                    if (ret.result)
                    {
                        m_Columns[NewComparer.m_Indexes[ret.position].m_iColumn__Last].m_iNextInExact = current;
                        NewComparer.m_Indexes[ret.position].m_iColumn__Last = current;
                    }
                    else
                    {
                        for (int i = NewComparer.m_cIndexes; i != ret.position; i -= 1)
                        {
                            NewComparer.m_Indexes[i] = NewComparer.m_Indexes[i - 1];
                        }
                        NewComparer.m_Indexes[ret.position] = new tag_idx_item(current);
                        NewComparer.m_cIndexes += 1;
                    }
                }

                Interlocked.Exchange(ref m_InExactComparer, NewComparer);
            }
        }

        /// <summary>
        /// If Core_DataReaderSchemaBuilder throws, the error is wrapped with the schema-table
        /// message and m_SchemaTable stays null, so the next call tries to build it again.
        /// </summary>
        private void Helper__BuildSchemaTable(ErrSourceID op_src_id)
        {
            lock (m_Columns)
            {
                if (m_SchemaTable != null) { return; }

                try
                {
                    DataTable NewSchemaTable = Core_DataReaderSchemaBuilder.Build(this);
                    Interlocked.Exchange(ref m_SchemaTable, NewSchemaTable);
                }
                catch (Exception ex)
                {
                    OleDbException ex2 = new OleDbException(ex);
                    ex2.add_error(HResultCode.E_FAIL, op_src_id, ErrMessageID.data_reader__cant_build_schema_table_0);
                    ex2.raise();
                }
            }
        }




    }
}
