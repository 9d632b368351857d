/*
 * Describes one metadata collection for schema queries: its name, the delegate that builds its
 * DataTable and, optionally, an OLE DB schema GUID, restriction descriptors and a count of
 * identifier parts. All fields are readonly and set only in the two constructors, and the shared
 * instances are created in Schema_Std__Descrs. The builder delegate receives the descriptor itself
 * as an argument. That is how a builder such as the DataSourceInformation one takes its table name
 * from Name.
 */
namespace fendevio.data.oledb.core.schema.std
{
    using System;
    using System.Data;
    using fendevio.data.oledb;
    using fendevio.data.oledb.core;
    using fendevio.data.oledb.core.schema.std.builders;

    #region Вспомогательная структура Schema_Std__Descr для описания объекта метаинформации
    internal sealed class Schema_Std__Descr
    {
        private readonly string m_Name;
        /// <summary>
        /// The builder is called with the owning connection, the opened core connection, this
        /// descriptor and the caller's restriction values, and it returns the finished collection
        /// table.
        /// </summary>
        private readonly Func<OleDbConnection, Core_Connection__Opened, Schema_Std__Descr, object[], DataTable> m_CollectionBuilder;

        private readonly System.Guid m_OleDbSchemaID; // None for the standard MD collections.
        /// <summary>
        /// May be null. NumberOfRestrictions counts a null array as zero restrictions, so read that
        /// count before indexing this array.
        /// </summary>
        private readonly Schema_Std__RestrictionDescr[] m_Restrictions;
        private readonly int m_NumberOfIdentifierParts; // 1..3
        #region [Ctor]
        /// <summary>
        /// Short form for collections that take no restrictions. The schema GUID stays Guid.Empty,
        /// Restrictions stays null and NumberOfIdentifierParts stays 0, whatever range the field
        /// comment gives.
        /// </summary>
        public Schema_Std__Descr(
            string/*                                 */Name,
            Func<OleDbConnection, Core_Connection__Opened, Schema_Std__Descr, object[], DataTable>/*  */CollectionBuilder)
        {
            this.m_Name = Name;
            this.m_CollectionBuilder = CollectionBuilder;
            
            this.m_OleDbSchemaID = System.Guid.Empty; // see Schema_Std__Descrs, for a while
            this.m_Restrictions = null;               // see Schema_Std__Descrs, for a while
            this.m_NumberOfIdentifierParts = 0;       // see Schema_Std__Descrs, for a while
        }
        /// <summary>
        /// Full form. Every argument is stored unchanged, and the restriction array is kept by
        /// reference rather than copied.
        /// </summary>
        public Schema_Std__Descr(
            string/*                                 */Name,
            Func<OleDbConnection, Core_Connection__Opened, Schema_Std__Descr, object[], DataTable>/*  */CollectionBuilder,
            System.Guid/*                            */OleDbSchemaID,
            Schema_Std__RestrictionDescr[]/*         */Restrictions,
            int/*                                    */NumberOfIdentifierParts) // 1..3
        {
            this.m_Name = Name;
            this.m_CollectionBuilder = CollectionBuilder;
            
            this.m_OleDbSchemaID = OleDbSchemaID; // see Schema_Std__Descrs, for a while
            this.m_Restrictions = Restrictions;   // see Schema_Std__Descrs, for a while
            this.m_NumberOfIdentifierParts = NumberOfIdentifierParts; // see Schema_Std__Descrs, for a while
        }
        #endregion------------------------------------------------------------

        #region [Properties]
        public string/*                                       */Name { get { return this.m_Name; } }

        public Func<OleDbConnection, Core_Connection__Opened, Schema_Std__Descr, object[], DataTable>/* */CollectionBuilder { get { return this.m_CollectionBuilder; } }

        #region Дополнительные свойства
        #region Информационные
        public System.Guid/*                            */OleDbSchemaID { get { return this.m_OleDbSchemaID; } }
        /// <summary>
        /// Null-safe count: 0 for a descriptor built by the short constructor, otherwise the array
        /// length, e.g. 2 when two restriction descriptors were passed.
        /// </summary>
        public int/*                                    */NumberOfRestrictions { get { if (this.m_Restrictions == null) { return 0; } else { return this.m_Restrictions.Length; } } }
        public int/*                                    */NumberOfIdentifierParts { get { return this.m_NumberOfIdentifierParts; } }
        #endregion

        #region Ограничения связанные с каждой МД-коллекцией
        /// <summary>
        /// Returns the stored array itself, which is null for descriptors built by the short
        /// constructor.
        /// </summary>
        public Schema_Std__RestrictionDescr[] Restrictions { get { return this.m_Restrictions; } }
        #endregion
        #endregion
        #endregion------------------------------------------------------------
    }
    #endregion
}//                            namespace_fendevio.data.oledb.core.schema.std ------
