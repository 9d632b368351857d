/*
 * Converts one provider column description into the managed column metadata used by the reader. It
 * keeps the ordinal, name, column ID, flags and native size, and looks up a type descriptor from
 * the data type ID and the flags. It then asks that descriptor's service for the field type and
 * size. The descriptor also builds the binding and the value holder used to read this column. The
 * m_ColumnsRowset__ fields are public, writable and start as DBNull.Value, so other code can fill
 * them in later.
 */
using System;

using fendevio.lib.structure;

using fendevio.lib.oledb;
using fendevio.lib.com;

using fendevio.data.oledb.structure;
using fendevio.data.oledb.core.dbvalues;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_ColumnInfo
    {
        public readonly nuint m_iOrdinal;
        public readonly string m_Name;
        public readonly tagDBID m_ColumnID;
        public readonly DBCOLUMNFLAGS m_Flags;
        public readonly nuint m_NativeSize;

        public readonly DataType_OleDbTypeDescr m_TypeDescr;
        public readonly Type m_FieldType;
        public readonly int m_Size;

        public object m_ColumnsRowset__Precision = DBNull.Value;
        public object m_ColumnsRowset__Scale = DBNull.Value;
        public object m_ColumnsRowset__IsUnique = DBNull.Value;
        public object m_ColumnsRowset__KeyColumn = DBNull.Value;
        public object m_ColumnsRowset__IsAutoIncrement = DBNull.Value;

        public object m_ColumnsRowset__BaseSchemaName = DBNull.Value;
        public object m_ColumnsRowset__BaseCatalogName = DBNull.Value;
        public object m_ColumnsRowset__BaseTableName = DBNull.Value;
        public object m_ColumnsRowset__BaseColumnName = DBNull.Value;




        public Core_ColumnInfo(TDBColumnInfo NativeInfo)
        {
            m_iOrdinal = NativeInfo.iOrdinal;
            // The name falls back to string.Empty through GetValueOrDefault.
            m_Name = Structure_ADP.GetValueOrDefault(NativeInfo.Name, string.Empty);
            m_ColumnID = NativeInfo.columnid;
            m_Flags = NativeInfo.Flags;
            m_NativeSize = NativeInfo.Size;

            m_TypeDescr = DataType_OleDbTypeHelper.GetTypeDescr(NativeInfo.DataTypeID, NativeInfo.Flags);
            // An unknown combination of type ID and flags stops construction through
            // Helper__ThrowError__UnkDataTypeID, before the descriptor's service is used.
            if (m_TypeDescr == null) { Helper__ThrowError__UnkDataTypeID(NativeInfo); }

            m_FieldType = m_TypeDescr.CoreDataTypeExService.ColumnInfo_GetFieldType(NativeInfo);
            m_Size = m_TypeDescr.CoreDataTypeExService.ColumnInfo_GetSize(NativeInfo);
        }

        public bool IsLong
        {
            get { return m_Flags.HasFlag(DBCOLUMNFLAGS.DBCOLUMNFLAGS_ISLONG); }
        }

        public bool IsNullable
        {
            get { return m_Flags.HasFlag(DBCOLUMNFLAGS.DBCOLUMNFLAGS_ISNULLABLE); }
        }

        public bool MayBeNull
        {
            get { return m_Flags.HasFlag(DBCOLUMNFLAGS.DBCOLUMNFLAGS_MAYBENULL); }
        }

        /// <summary>
        /// A column is read-only only when neither WRITE nor WRITEUNKNOWN is set, so a column whose
        /// writability is unknown counts as writable.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (m_Flags & (
                    DBCOLUMNFLAGS.DBCOLUMNFLAGS_WRITE |
                    DBCOLUMNFLAGS.DBCOLUMNFLAGS_WRITEUNKNOWN
                )) == 0;
            }
        }

        /// <summary>
        /// True when either the row-ID flag or the row-version flag is set.
        /// </summary>
        public bool IsRowVersion
        {
            get { return (m_Flags & (DBCOLUMNFLAGS.DBCOLUMNFLAGS_ISROWID | DBCOLUMNFLAGS.DBCOLUMNFLAGS_ISROWVER)) != 0; }
        }

        public bool IsDigit
        {
            get
            {
                return m_TypeDescr.NativeDescr.IsDigit;
            }
        }

        /// <summary>
        /// The service builds the binding, and the provider ordinal is set afterwards so the
        /// binding points at this column.
        /// </summary>
        public Core_Binding CreateGetValueBinding()
        {
            Core_Binding Binding = m_TypeDescr.GetColumnValueBindService.CreateBinding(this);
            Binding.iOrdinal = m_iOrdinal;
            return Binding;
        }

        public Core_DBValue CreateDBValue()
        {
            return m_TypeDescr.GetColumnValueBindService.CreateDBValue();
        }




        /// <summary>
        /// Pushes four arguments in this order: ordinal, name, data type ID and flags.
        /// </summary>
        private static void Helper__ThrowError__UnkDataTypeID(TDBColumnInfo NativeInfo)
        {
            OleDbException ex = new OleDbException(
                HResultCode.E_FAIL,
                ErrSourceID.Core_ColumnInfo,
                ErrMessageID.column_err__native_info__unk_data_type_id_4
            );

            ex.push(NativeInfo.iOrdinal).push(NativeInfo.Name).push(NativeInfo.DataTypeID).push(NativeInfo.Flags);
            ex.raise();
        }




    }
}
