/*
 * Keeps a list of schema-support records sorted by schema GUID, so that lookups and inserts can
 * use a binary search (LowerSearch) with the tag_less comparer. A list is built only through
 * CreateFromProvider. The private constructor first inserts three built-in schemas. Records
 * reported by the provider through IDBSchemaRowset are then inserted one at a time in order. If
 * the provider interface is null or returns no values, only the three built-ins remain. Find and
 * Has look up a record by GUID, and a second record with a GUID already present raises an
 * OleDbException.
 */
using System;
using System.Collections.Generic;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.lib.com;
using fendevio.data.oledb.core.schema.oledb;

namespace fendevio.data.oledb.core
{ 
/// <summary>
///  Список записей, которые определили используемые поставщиком (провайдером) расширения протокола OLE DB.
///  
/// </summary>

    sealed class Core_OleDbSchemaSupportList
    {
        //--------------------------------------------------------------------
        /// <summary>
        ///  <see cref="TDBSchemaSupport"/> comparer for INTERNAL USE only
        /// </summary>
        /// <remarks>
        ///  <seealso cref="Core_OleDbSchemaSupportList.Find(Guid)" />
        ///  <seealso cref="Core_OleDbSchemaSupportList.Has(Guid)" />
        /// </remarks>
        private static readonly tag_less sm_Less = new tag_less();
        /// <summary>
        ///  <see cref="TDBSchemaSupport"/> comparer for INTERNAL USE only
        /// </summary>
        /// <remarks>
        ///  <seealso cref="Core_OleDbSchemaSupportList.Find(Guid)" />
        ///  <seealso cref="Core_OleDbSchemaSupportList.Has(Guid)" />
        /// </remarks>
        sealed class tag_less : ILess2<TDBSchemaSupport, Guid>, ILess2<TDBSchemaSupport, TDBSchemaSupport>
        {
            /// <summary>
            /// Every overload compares only the ID. The mixed overloads let the search compare a
            /// stored record with a bare Guid in either argument order, so Find and Has need no
            /// placeholder record.
            /// </summary>
            public bool is_less(TDBSchemaSupport descr, Guid id)
            { return (descr.ID.CompareTo(id) < 0); }

            public bool is_less(Guid id, TDBSchemaSupport descr)
            { return (id.CompareTo(descr.ID) < 0); }

            public bool is_less(Guid id1, Guid id2)
            { return (id1.CompareTo(id2) < 0); }

            public bool is_less(TDBSchemaSupport descr1, TDBSchemaSupport descr2)
            { return (descr1.ID.CompareTo(descr2.ID) < 0); }
        }
        //--------------------------------------------------------------------
        List<TDBSchemaSupport> m_Items;
        //--------------------------------------------------------------------
        private Core_OleDbSchemaSupportList(int reserve)
        {
            // Capacity covers the three built-in entries plus the provider's count. For example, 5
            // provider records give room for 8.
            m_Items = new List<TDBSchemaSupport>(reserve + 3);
            // The built-ins go in first, so a provider that also reports one of these GUIDs
            // triggers the duplicate-definition error in Helper__AddSchema.
            Helper__AddSchema(Schema_OleDb__Supports.SchemaGuids);
            Helper__AddSchema(Schema_OleDb__Supports.DbInfoKeywords);
            Helper__AddSchema(Schema_OleDb__Supports.DbInfoLiterals);
        }

        public static Core_OleDbSchemaSupportList CreateFromProvider(
            OleDbConnection ownerConnection,
            IComApiProvider comApiProvider,
            IDBSchemaRowset pIDBSchemaRowset)
        {
            // Without the schema-rowset interface there is nothing to ask the provider, and the
            // list holds only the built-ins.
            if (pIDBSchemaRowset == null)
                return new Core_OleDbSchemaSupportList(0);

            TDBSchemaSupport[] pSupports;
            // The context collects the result of the COM call. The buffer is disposed inside it,
            // before the context itself.
            using (t_com_call_ctx_std ctx = new t_com_call_ctx_std(comApiProvider))
            {
                using (TDBSchemaSupport_Buffer buffer =
                    TDBSchemaSupport_Buffer.Create(ctx, pIDBSchemaRowset))
                {
                    // The result collected in ctx is passed to the connection's error processing,
                    // which can throw with the cant_get_schema_list message. This runs before
                    // GetValues, so values are read only after the call's outcome has been
                    // checked.
                    OleDbConnection.Dangerous__ProcessResult_And_Throw(
                        ctx, ownerConnection,
                        ErrSourceID.OleDbConnection,
                        ErrMessageID.cn_err__cant_get_schema_list__by_reason_1);

                    // The values are taken while the buffer is still alive, because it is disposed
                    // when its using block ends.
                    pSupports = buffer.GetValues();
                }
            }

            // A null array is treated like a missing provider interface: only the built-ins are
            // kept.
            if (pSupports == null)
                return new Core_OleDbSchemaSupportList(0);

            Core_OleDbSchemaSupportList SchemaSupportList =
                    new Core_OleDbSchemaSupportList(pSupports.Length);

            // Each record goes through the ordered insert, so the provider's order does not
            // matter. A GUID repeated by the provider, or one matching a built-in, raises.
            for (int i = 0, iEnd = pSupports.Length; i != iEnd; i++)
                SchemaSupportList.Helper__AddSchema(pSupports[i]);

            return SchemaSupportList;
        }

        public int Count
        { get { return m_Items.Count; } }

        public TDBSchemaSupport this[int index]
        { get { return m_Items[index]; } }

        /// <summary>
        /// Returns the record whose ID equals schemaID, or null when the search reports no exact
        /// match.
        /// </summary>
        public TDBSchemaSupport Find(Guid schemaID)
        {
            SearchResult<int> search_res = LowerSearch.Exec<TDBSchemaSupport, Guid>(
                        m_Items, schemaID, sm_Less);
            
            if (!search_res.result)
                return null;

            return m_Items[search_res.position];
        }

        public bool Has(Guid schemaID)
        {
            SearchResult<int> search_res = LowerSearch.Exec<TDBSchemaSupport, Guid>(
                        m_Items, schemaID, sm_Less);

            return search_res.result;
        }

        /// <summary>
        /// This is an ordered insert. The search gives the position where the record belongs, and
        /// Insert puts it there. For example, with IDs A &lt; C stored and B added, the position is
        /// 1 and the list becomes A, B, C. An exact match raises an OleDbException that carries the
        /// duplicate ID.
        /// </summary>
        void Helper__AddSchema(TDBSchemaSupport descr)
        {
            SearchResult<int> search_res = LowerSearch.Exec<TDBSchemaSupport, TDBSchemaSupport>(
                        m_Items, descr, sm_Less);

            if (search_res.result)
            {
                OleDbException ex = new OleDbException(HResultCode.E_FAIL,
                                                       ErrSourceID.Core_OleDbSchemaSupportList,
                                                       ErrMessageID.cn_err__bug_check__multiple_def_of_schema_1);
                ex.push(descr.ID).raise();
            }

            m_Items.Insert(search_res.position, descr);
        }
    }//end of class Core_OleDbSchemaSupportList

}
