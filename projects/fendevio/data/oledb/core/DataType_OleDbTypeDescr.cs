/*
 * Holds, as immutable data, one OLE DB type together with its DbType, its native description, its
 * type service and the binding services for input parameters, output parameters and column reads.
 * DataType_DbTypeHelper returns shared instances of it, taken from DataType_OleDbTypeDescrs.
 */
using fendevio.data.oledb.core.bind_services;
using fendevio.data.oledb.core.type_services;
using fendevio.lib.oledb;
using System.Data;
using System.Data.OleDb;

namespace fendevio.data.oledb.core
{
    internal sealed class DataType_OleDbTypeDescr
    {
        #region private readonly OleDbType m_oledbType;
        private readonly OleDbType m_oledbType;
        #endregion

        #region private readonly DbType m_dbType;
        private readonly DbType m_dbType;
        #endregion

        #region private readonly TDBTypeExDescr m_nativeDescr;
        private readonly TDBTypeExDescr m_nativeDescr;
        #endregion

        #region private readonly Core_DataTypeExService	m_CoreDataTypeExService;
        private readonly Core_DataTypeExService m_CoreDataTypeExService;
        #endregion

        #region private readonly BindService_ParamIn m_InParamValueBindService;
        private readonly BindService_ParamIn m_InParamValueBindService;
        #endregion

        #region private readonly BindCreator_ParamOut m_OutParamValueBindCreator;
        private readonly BindCreator_ParamOut m_OutParamValueBindCreator;
        #endregion

        #region private readonly BindService_ColumnGet m_GetColumnValueBindService;
        private readonly BindService_ColumnGet m_GetColumnValueBindService;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores each argument as given, with no null checks, so a descriptor may lack any of its
        /// services.
        /// </summary>
        public DataType_OleDbTypeDescr(
            OleDbType oledbType, DbType dbType, TDBTypeExDescr nativeDescr, Core_DataTypeExService CoreDataTypeExService,
            BindService_ParamIn InParamValueBindService, BindCreator_ParamOut OutParamValueBindCreator, BindService_ColumnGet GetColumnValueBindService)
        {
            m_oledbType = oledbType;
            m_dbType = dbType;
            m_nativeDescr = nativeDescr;

            m_CoreDataTypeExService = CoreDataTypeExService;

            m_InParamValueBindService = InParamValueBindService;
            m_OutParamValueBindCreator = OutParamValueBindCreator;
            m_GetColumnValueBindService = GetColumnValueBindService;
        }
        #endregion

        #region public readonly properties
        /// <summary>
        /// Each property only returns the value stored by the constructor, so a descriptor never
        /// changes after it is built.
        /// </summary>
        public OleDbType OleDbType
        {
            get { return m_oledbType; }
        }

        public DbType DbType
        {
            get { return m_dbType; }
        }

        public TDBTypeExDescr NativeDescr
        {
            get { return m_nativeDescr; }
        }

        public Core_DataTypeExService CoreDataTypeExService
        {
            get { return m_CoreDataTypeExService; }
        }

        public BindService_ParamIn InParamValueBindService
        {
            get { return m_InParamValueBindService; }
        }

        public BindCreator_ParamOut OutParamValueBindCreator
        {
            get { return m_OutParamValueBindCreator; }
        }

        public BindService_ColumnGet GetColumnValueBindService
        {
            get { return m_GetColumnValueBindService; }
        }
        #endregion
    }
}
