/*
 * Builds a static table that maps each OLE DB type, both scalar and array, to one descriptor
 * object holding its OleDbType, its DbType, a native type descriptor, a converter service and
 * three binders: one for input parameters, one that creates output parameter bindings and one for
 * reading columns. The DbType mapping is many to one. DateTime is reported by DATE, FILETIME and
 * the first DBTIMESTAMP entry, Decimal by DECIMAL and NUMERIC, Time by DBTIME and DBTIME2, and
 * Object by every array and several scalar entries. A reverse lookup from DbType therefore cannot
 * recover a unique OLE DB type. GetDefault is the only method that chooses an entry itself.
 */
using System.Data;
using bnd = fendevio.data.oledb.core.bind_services;
using tp = fendevio.data.oledb.core.type_services;
using oleDB = System.Data.OleDb;
using dbtx = fendevio.lib.oledb;

namespace fendevio.data.oledb.core
{
   /// <summary>
   /// Fixed catalogue of type descriptors, one static readonly field per supported type. The fields
   /// are built by the type initializer in the order they appear, so no field may read another
   /// field declared below it. Several entries share the same binder and converter singletons,
   /// which makes those singletons shared by every type that names them.
   /// </summary>
   internal static class DataType_OleDbTypeDescrs
   {
      /// <summary>
      /// Returns the VARIANT descriptor for callers that have no more specific type. Every call
      /// hands back the same shared instance, not a copy.
      /// </summary>
      public static DataType_OleDbTypeDescr GetDefault() { return( sm_VARIANT ); }

      #region static creators
      /// <summary>
      /// Single construction point for every catalogue entry. The arguments are passed to the
      /// DataType_OleDbTypeDescr constructor in the same order as its parameters. Adding a slot to
      /// the descriptor therefore means changing this signature and every field below.
      /// </summary>
      static DataType_OleDbTypeDescr CreateDescr( OleDbType oledbType,
                  DbType dbType,
                  dbtx.TDBTypeExDescr nativeDescr,
                  tp.Core_DataTypeExService CoreDataTypeExService,
                  bnd.BindService_ParamIn InParamValueBindService,
                  bnd.BindCreator_ParamOut OutParamValueBindCreator,
                  bnd.BindService_ColumnGet GetColumnValueBindService )
      {
         // A new descriptor is built on each call, and each field calls this method once during
         // type initialization. Every entry is therefore its own instance, even when all its
         // arguments match another entry's. The two DBTIMESTAMP entries, for example, share every
         // binder and service but remain different objects, so reference equality can still tell
         // them apart. No argument is inspected here, and each value is handed on unchanged. Every
         // field passes named arguments that spell out these parameter names, so renaming a
         // parameter breaks all of those call sites.
         return( new DataType_OleDbTypeDescr( oledbType,
                                              dbType,
                                              nativeDescr,
                                              CoreDataTypeExService,
                                              InParamValueBindService,
                                              OutParamValueBindCreator,
                                              GetColumnValueBindService ) );
      }

      #endregion


      #region singletons -- simple

      /// <summary>
      ///  DBTYPE_EMPTY          = (0 | DBTYPE_RESERVED)
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_EMPTY = CreateDescr( oledbType:          OleDbType.Empty,
                                                                             dbType:            DbType.Object,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_EMPTY,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__EMPTY.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Object.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__VARIANT.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__VARIANT.Instance );


      /// <summary>
      ///  DBTYPE_NULL           = 1
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_NULL  = CreateDescr( oledbType:          OleDbType.Null,
                                                                             dbType:            DbType.Object,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_NULL,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__NULL.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Object.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__VARIANT.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__VARIANT.Instance );


      /// <summary>
      ///  2, DBTYPE_I2          = 2
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_I2    = CreateDescr( oledbType:          OleDbType.SmallInt,
                                                                             dbType:            DbType.Int16,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_I2,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__I2.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Int16.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__I2.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__I2.Instance );

      //      3, DBTYPE_I4          = 3
      public static readonly DataType_OleDbTypeDescr sm_I4    = CreateDescr( oledbType:          OleDbType.Integer,
                                                                             dbType:            DbType.Int32,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_I4,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__I4.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Int32.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__I4.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__I4.Instance );


      //      4, DBTYPE_R4          = 4,
      public static readonly DataType_OleDbTypeDescr sm_R4    = CreateDescr( oledbType:          OleDbType.Single,
                                                                             dbType:            DbType.Single,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_R4,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__R4.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Single.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__R4.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__R4.Instance );


      //      5, DBTYPE_R8          = 5,
      public static readonly DataType_OleDbTypeDescr sm_R8    = CreateDescr( oledbType:          OleDbType.Double,
                                                                             dbType:            DbType.Double,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_R8,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__R8.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Double.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__R8.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__R8.Instance );


      //      6, DBTYPE_CY [N]      = 6,
      public static readonly DataType_OleDbTypeDescr sm_CY    = CreateDescr( oledbType:          OleDbType.Currency,
                                                                             dbType:            DbType.Currency,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_CY,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__CY.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Decimal.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__DECIMAL.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__DECIMAL.Instance );


      //      7, DBTYPE_DATE [D]    = 7, // double / DATE
      public static readonly DataType_OleDbTypeDescr sm_DATE  = CreateDescr( oledbType:          OleDbType.Date,
                                                                             dbType:            DbType.DateTime,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_DATE,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__DATE.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__DateTime.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__DBTIMESTAMP.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__DBTIMESTAMP.Instance );


      //      8, DBTYPE_BSTR [U]    = 8
      public static readonly DataType_OleDbTypeDescr sm_BSTR  = CreateDescr( oledbType:          OleDbType.BStr,
                                                                             dbType:            DbType.String,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_BSTR,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__BSTR.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__String.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__WSTR_BYREF.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__WSTR_BYREF.Instance );


      //      9, DBTYPE_IDISPATCH   = 9,
      public static readonly DataType_OleDbTypeDescr sm_IDISPATCH  = CreateDescr( oledbType:          OleDbType.IDispatch,
                                                                                  dbType:            DbType.Object,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_IDISPATCH,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__IDISPATCH.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__Object.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__IDISPATCH.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__IDISPATCH.Instance );



      //      10, DBTYPE_ERROR      = 10,
      public static readonly DataType_OleDbTypeDescr sm_ERROR  = CreateDescr( oledbType:          OleDbType.Error,
                                                                              dbType:            DbType.Int32,
                                                                              nativeDescr:       dbtx.TDBTypeExDescrs.sm_ERROR,
                                                                              CoreDataTypeExService:   tp.Core_DataTypeExService__ERROR.Instance,
                                                                              InParamValueBindService: bnd.BindService_ParamIn__Int32.Instance,
                                                                              OutParamValueBindCreator: bnd.BindService_ParamOut__I4.Instance,
                                                                              GetColumnValueBindService: bnd.BindService_ColumnGet__I4.Instance );

      //      11, DBTYPE_BOOL       = 11,
      public static readonly DataType_OleDbTypeDescr sm_BOOL  = CreateDescr( oledbType:          OleDbType.Boolean,
                                                                             dbType:            DbType.Boolean,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_BOOL,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__BOOL.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Boolean.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__BOOL.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__BOOL.Instance );




      //      12, DBTYPE_VARIANT    = 12
      public static readonly DataType_OleDbTypeDescr sm_VARIANT  = CreateDescr( oledbType:          OleDbType.Variant,
                                                                                dbType:            DbType.Object,
                                                                                nativeDescr:       dbtx.TDBTypeExDescrs.sm_VARIANT,
                                                                                CoreDataTypeExService:   tp.Core_DataTypeExService__VARIANT.Instance,
                                                                                InParamValueBindService: bnd.BindService_ParamIn__Object.Instance,
                                                                                OutParamValueBindCreator: bnd.BindService_ParamOut__VARIANT.Instance,
                                                                                GetColumnValueBindService: bnd.BindService_ColumnGet__VARIANT.Instance );



      //      13, DBTYPE_IUNKNOWN   = 13,
      public static readonly DataType_OleDbTypeDescr sm_IUNKNOWN  = CreateDescr( oledbType:          OleDbType.IUnknown,
                                                                                 dbType:            DbType.Object,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_IUNKNOWN,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__IUNKNOWN.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__Object.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindCreator_ParamOut__IUNKNOWN.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__IUNKNOWN.Instance );




      //      14, DBTYPE_DECIMAL    = 14
      public static readonly DataType_OleDbTypeDescr sm_DECIMAL  = CreateDescr( oledbType:          OleDbType.Decimal,
                                                                                dbType:            DbType.Decimal,
                                                                                nativeDescr:       dbtx.TDBTypeExDescrs.sm_DECIMAL,
                                                                                CoreDataTypeExService:   tp.Core_DataTypeExService__DECIMAL.Instance,
                                                                                InParamValueBindService: bnd.BindService_ParamIn__Decimal.Instance,
                                                                                OutParamValueBindCreator: bnd.BindService_ParamOut__DECIMAL.Instance,
                                                                                GetColumnValueBindService: bnd.BindService_ColumnGet__DECIMAL.Instance );


      //      16, DBTYPE_I1         = 16,
      public static readonly DataType_OleDbTypeDescr sm_I1  = CreateDescr( oledbType:          OleDbType.TinyInt, 
                                                                           dbType:            DbType.SByte,
                                                                           nativeDescr:       dbtx.TDBTypeExDescrs.sm_I1,
                                                                           CoreDataTypeExService:   tp.Core_DataTypeExService__I1.Instance,
                                                                           InParamValueBindService: bnd.BindService_ParamIn__SByte.Instance,
                                                                           OutParamValueBindCreator: bnd.BindService_ParamOut__I1.Instance,
                                                                           GetColumnValueBindService: bnd.BindService_ColumnGet__I1.Instance );


      //      17, DBTYPE_UI1        = 17,
      public static readonly DataType_OleDbTypeDescr sm_UI1  = CreateDescr( oledbType:          OleDbType.UnsignedTinyInt, 
                                                                            dbType:            DbType.Byte,
                                                                            nativeDescr:       dbtx.TDBTypeExDescrs.sm_UI1,
                                                                            CoreDataTypeExService:   tp.Core_DataTypeExService__UI1.Instance,
                                                                            InParamValueBindService: bnd.BindService_ParamIn__Byte.Instance,
                                                                            OutParamValueBindCreator: bnd.BindService_ParamOut__UI1.Instance,
                                                                            GetColumnValueBindService: bnd.BindService_ColumnGet__UI1.Instance );


      //      18, DBTYPE_UI2        = 18,
      public static readonly DataType_OleDbTypeDescr sm_UI2  = CreateDescr( oledbType:          OleDbType.UnsignedSmallInt, 
                                                                            dbType:            DbType.UInt16,
                                                                            nativeDescr:       dbtx.TDBTypeExDescrs.sm_UI2,
                                                                            CoreDataTypeExService:   tp.Core_DataTypeExService__UI2.Instance,
                                                                            InParamValueBindService: bnd.BindService_ParamIn__UInt16.Instance,
                                                                            OutParamValueBindCreator: bnd.BindService_ParamOut__UI2.Instance,
                                                                            GetColumnValueBindService: bnd.BindService_ColumnGet__UI2.Instance );


      //      19, DBTYPE_UI4        = 19,
      public static readonly DataType_OleDbTypeDescr sm_UI4  = CreateDescr( oledbType:          OleDbType.UnsignedInt, 
                                                                            dbType:            DbType.UInt32,
                                                                            nativeDescr:       dbtx.TDBTypeExDescrs.sm_UI4,
                                                                            CoreDataTypeExService:   tp.Core_DataTypeExService__UI4.Instance,
                                                                            InParamValueBindService: bnd.BindService_ParamIn__UInt32.Instance,
                                                                            OutParamValueBindCreator: bnd.BindService_ParamOut__UI4.Instance,
                                                                            GetColumnValueBindService: bnd.BindService_ColumnGet__UI4.Instance );

      //      20, DBTYPE_I8         = 20,
      public static readonly DataType_OleDbTypeDescr sm_I8  = CreateDescr( oledbType:          OleDbType.BigInt, 
                                                                           dbType:            DbType.Int64,
                                                                           nativeDescr:       dbtx.TDBTypeExDescrs.sm_I8,
                                                                           CoreDataTypeExService:   tp.Core_DataTypeExService__I8.Instance,
                                                                           InParamValueBindService: bnd.BindService_ParamIn__Int64.Instance,
                                                                           OutParamValueBindCreator: bnd.BindService_ParamOut__I8.Instance,
                                                                           GetColumnValueBindService: bnd.BindService_ColumnGet__I8.Instance );


      //      21, DBTYPE_UI8        = 21,
      public static readonly DataType_OleDbTypeDescr sm_UI8  = CreateDescr( oledbType:          OleDbType.UnsignedBigInt, 
                                                                            dbType:            DbType.UInt64,
                                                                            nativeDescr:       dbtx.TDBTypeExDescrs.sm_UI8,
                                                                            CoreDataTypeExService:   tp.Core_DataTypeExService__UI8.Instance,
                                                                            InParamValueBindService: bnd.BindService_ParamIn__UInt64.Instance,
                                                                            OutParamValueBindCreator: bnd.BindService_ParamOut__UI8.Instance,
                                                                            GetColumnValueBindService: bnd.BindService_ColumnGet__UI8.Instance );

      //      64, DBTYPE_FILETIME   = 64

      public static readonly DataType_OleDbTypeDescr sm_FILETIME  = CreateDescr( oledbType:          OleDbType.Filetime,
                                                                                 dbType:            DbType.DateTime,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_FILETIME,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__FILETIME.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__DateTime.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindService_ParamOut__DBTIMESTAMP.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__DBTIMESTAMP.Instance );


      //      72, DBTYPE_GUID       = 72,
      public static readonly DataType_OleDbTypeDescr sm_GUID  = CreateDescr( oledbType:          OleDbType.Guid,
                                                                             dbType:            DbType.Guid,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_GUID,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__GUID.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__Guid.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__GUID.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__GUID.Instance );

      //      128, DBTYPE_BINARY    = 128,
      public static readonly DataType_OleDbTypeDescr sm_BINARY  = CreateDescr( oledbType:          OleDbType.Binary,
                                                                               dbType:            DbType.Binary,
                                                                               nativeDescr:       dbtx.TDBTypeExDescrs.sm_BINARY,
                                                                               CoreDataTypeExService:   tp.Core_DataTypeExService__BINARY.Instance,
                                                                               InParamValueBindService: bnd.BindService_ParamIn__ArrayByte_as_BYTES.Instance,
                                                                               OutParamValueBindCreator: bnd.BindService_ParamOut__BYTES_BYREF.Instance,
                                                                               GetColumnValueBindService: bnd.BindService_ColumnGet__BYTES.Instance );


      //      129, DBTYPE_CHAR      = 129,
      public static readonly DataType_OleDbTypeDescr sm_CHAR  = CreateDescr( oledbType:          OleDbType.Char,
                                                                             dbType:            DbType.AnsiStringFixedLength,
                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_CHAR,
                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__CHAR.Instance,
                                                                             InParamValueBindService: bnd.BindService_ParamIn__String.Instance,
                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__WSTR_BYREF.Instance,
                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__WSTR_BYREF.Instance );



      //      130, DBTYPE_WCHAR     = 130, // sometimes don't have space for 0x0000 termination
      public static readonly DataType_OleDbTypeDescr sm_WCHAR  = CreateDescr( oledbType:          OleDbType.WChar,
                                                                              dbType:            DbType.StringFixedLength,
                                                                              nativeDescr:       dbtx.TDBTypeExDescrs.sm_WCHAR,
                                                                              CoreDataTypeExService:   tp.Core_DataTypeExService__WCHAR.Instance,
                                                                              InParamValueBindService: bnd.BindService_ParamIn__String.Instance,
                                                                              OutParamValueBindCreator: bnd.BindService_ParamOut__WSTR_BYREF.Instance,
                                                                              GetColumnValueBindService: bnd.BindService_ColumnGet__WSTR.Instance ); 


      //      131, DBTYPE_NUMERIC   = 131,
      public static readonly DataType_OleDbTypeDescr sm_NUMERIC  = CreateDescr( oledbType:          OleDbType.Numeric,
                                                                                dbType:            DbType.Decimal,
                                                                                nativeDescr:       dbtx.TDBTypeExDescrs.sm_NUMERIC,
                                                                                CoreDataTypeExService:   tp.Core_DataTypeExService__NUMERIC.Instance,
                                                                                InParamValueBindService: bnd.BindService_ParamIn__Decimal.Instance,
                                                                                OutParamValueBindCreator: bnd.BindService_ParamOut__DECIMAL.Instance,
                                                                                GetColumnValueBindService: bnd.BindService_ColumnGet__DECIMAL.Instance );

      //      133, DBTYPE_DBDATE    = 133,
      public static readonly DataType_OleDbTypeDescr sm_DBDATE  = CreateDescr( oledbType:          OleDbType.DBDate,
                                                                               dbType:            DbType.Date,
                                                                               nativeDescr:       dbtx.TDBTypeExDescrs.sm_DBDATE,
                                                                               CoreDataTypeExService:   tp.Core_DataTypeExService__DBDATE.Instance,
                                                                               InParamValueBindService: bnd.BindService_ParamIn__DateTime.Instance,
                                                                               OutParamValueBindCreator: bnd.BindService_ParamOut__DBDATE.Instance,
                                                                               GetColumnValueBindService: bnd.BindService_ColumnGet__DBDATE.Instance );



      //      134, DBTYPE_DBTIME    = 134,
      public static readonly DataType_OleDbTypeDescr sm_DBTIME  = CreateDescr( oledbType:          OleDbType.DBTime,
                                                                               dbType:            DbType.Time,
                                                                               nativeDescr:       dbtx.TDBTypeExDescrs.sm_DBTIME,
                                                                               CoreDataTypeExService:   tp.Core_DataTypeExService__DBTIME.Instance,
                                                                               InParamValueBindService: bnd.BindService_ParamIn__TimeSpan.Instance,
                                                                               OutParamValueBindCreator: bnd.BindService_ParamOut__DBTIME.Instance,
                                                                               GetColumnValueBindService: bnd.BindService_ColumnGet__DBTIME.Instance );



      //      135, DBTYPE_DBTIMESTAMP
      public static readonly DataType_OleDbTypeDescr sm_DBTIMESTAMP_DateTime  = CreateDescr( oledbType:          OleDbType.DBTimeStamp,
                                                                                             dbType:            DbType.DateTime,
                                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_DBTIMESTAMP,
                                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__DBTIMESTAMP.Instance,
                                                                                             InParamValueBindService: bnd.BindService_ParamIn__DateTime.Instance,
                                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__DBTIMESTAMP.Instance,
                                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__DBTIMESTAMP.Instance );
      /// <summary>
      /// This entry shares its OleDbType, native descriptor and all binders with
      /// sm_DBTIMESTAMP_DateTime and differs only in DbType.DateTime2. A lookup keyed on OleDbType
      /// alone cannot tell the two apart, so any map built from this catalogue must decide which of
      /// the pair a DBTimeStamp resolves to.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_DBTIMESTAMP_DateTime2 = CreateDescr( oledbType:          OleDbType.DBTimeStamp,
                                                                                             dbType:            DbType.DateTime2,
                                                                                             nativeDescr:       dbtx.TDBTypeExDescrs.sm_DBTIMESTAMP,
                                                                                             CoreDataTypeExService:   tp.Core_DataTypeExService__DBTIMESTAMP.Instance,
                                                                                             InParamValueBindService: bnd.BindService_ParamIn__DateTime.Instance,
                                                                                             OutParamValueBindCreator: bnd.BindService_ParamOut__DBTIMESTAMP.Instance,
                                                                                             GetColumnValueBindService: bnd.BindService_ColumnGet__DBTIMESTAMP.Instance );

      //      138, DBTYPE_PROPVARIANT = 138
      public static readonly DataType_OleDbTypeDescr sm_PROPVARIANT  = CreateDescr( oledbType:          OleDbType.PropVariant,
                                                                                    dbType:            DbType.Object,
                                                                                    nativeDescr:       dbtx.TDBTypeExDescrs.sm_PROPVARIANT,
                                                                                    CoreDataTypeExService:   tp.Core_DataTypeExService__PROPVARIANT.Instance,
                                                                                    InParamValueBindService: bnd.BindService_ParamIn__Object.Instance,
                                                                                    OutParamValueBindCreator: bnd.BindService_ParamOut__VARIANT.Instance,
                                                                                    GetColumnValueBindService: bnd.BindService_ColumnGet__VARIANT.Instance );


      //      139, DBTYPE_VARNUMERIC  = 139
      public static readonly DataType_OleDbTypeDescr sm_VARNUMERIC = CreateDescr( oledbType:          OleDbType.VarNumeric,
                                                                                  dbType:            DbType.VarNumeric,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_VARNUMERIC,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__VARNUMERIC.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__Decimal.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__DECIMAL.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__DECIMAL.Instance );

      //      141, DBTYPE_XML       = 141,
      public static readonly DataType_OleDbTypeDescr sm_XML  = CreateDescr( oledbType:          OleDbType.Xml,
                                                                            dbType:            DbType.Xml,
                                                                            nativeDescr:       dbtx.TDBTypeExDescrs.sm_XML,
                                                                            CoreDataTypeExService:   tp.Core_DataTypeExService__XML.Instance,
                                                                            InParamValueBindService: bnd.BindService_ParamIn__String.Instance,
                                                                            OutParamValueBindCreator: bnd.BindService_ParamOut__WSTR_BYREF.Instance,
                                                                            GetColumnValueBindService: bnd.BindService_ColumnGet__WSTR_BYREF.Instance );


      //      145, DBTYPE_DBTIME2   = 145,
      public static readonly DataType_OleDbTypeDescr sm_DBTIME2  = CreateDescr( oledbType:          OleDbType.DBTime2,
                                                                                dbType:            DbType.Time,
                                                                                nativeDescr:       dbtx.TDBTypeExDescrs.sm_DBTIME2,
                                                                                CoreDataTypeExService:   tp.Core_DataTypeExService__DBTIME2.Instance,
                                                                                InParamValueBindService: bnd.BindService_ParamIn__TimeSpan.Instance,
                                                                                OutParamValueBindCreator: bnd.BindService_ParamOut__DBTIME2.Instance,
                                                                                GetColumnValueBindService: bnd.BindService_ColumnGet__DBTIME2.Instance );

      //      146, DBTYPE_DBTIMESTAMPOFFSET  = 146
      public static readonly DataType_OleDbTypeDescr sm_DBTIMESTAMPOFFSET  = CreateDescr( oledbType:          OleDbType.DBTimeStampOffset,
                                                                                          dbType:            DbType.DateTimeOffset,
                                                                                          nativeDescr:       dbtx.TDBTypeExDescrs.sm_DBTIMESTAMPOFFSET,
                                                                                          CoreDataTypeExService:   tp.Core_DataTypeExService__DBTIMESTAMPOFFSET.Instance,
                                                                                          InParamValueBindService: bnd.BindService_ParamIn__DateTimeOffset.Instance,
                                                                                          OutParamValueBindCreator: bnd.BindService_ParamOut__DBTIMESTAMPOFFSET.Instance,
                                                                                          GetColumnValueBindService: bnd.BindService_ColumnGet__DBTIMESTAMPOFFSET.Instance );
      #endregion


      #region singletons -- complex
      /// <summary>
      /// VARCHAR is reported as DbType.AnsiString, but the output and column binders are the
      /// wide-string by-reference ones. The ANSI or Unicode distinction lives only in the native
      /// descriptor and the converter service, not in how values are bound.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_VARCHAR  = CreateDescr( oledbType:          OleDbType.VarChar,
                                                                                dbType:            DbType.AnsiString,
                                                                                nativeDescr:       dbtx.TDBTypeExDescrs.sm_VARCHAR,
                                                                                CoreDataTypeExService:   tp.Core_DataTypeExService__VARCHAR.Instance,
                                                                                InParamValueBindService: bnd.BindService_ParamIn__String.Instance,
                                                                                OutParamValueBindCreator: bnd.BindService_ParamOut__WSTR_BYREF.Instance,
                                                                                GetColumnValueBindService: bnd.BindService_ColumnGet__WSTR_BYREF.Instance );



      /// <summary>
      /// This entry uses the same binders as VARCHAR. Only the OleDbType, native descriptor and
      /// converter service mark it as the long variant.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_LONGVARCHAR  = CreateDescr( oledbType:          OleDbType.LongVarChar,
                                                                                    dbType:            DbType.AnsiString,
                                                                                    nativeDescr:       dbtx.TDBTypeExDescrs.sm_LONGVARCHAR,
                                                                                    CoreDataTypeExService:   tp.Core_DataTypeExService__LONGVARCHAR.Instance,
                                                                                    InParamValueBindService: bnd.BindService_ParamIn__String.Instance,
                                                                                    OutParamValueBindCreator: bnd.BindService_ParamOut__WSTR_BYREF.Instance,
                                                                                    GetColumnValueBindService: bnd.BindService_ColumnGet__WSTR_BYREF.Instance );



      /// <summary>
      /// This entry reads columns with the inline WSTR binder, as WCHAR does, but binds output
      /// parameters by reference. Changing one of the two binders without the other makes column
      /// reads and output parameters handle strings differently.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_VARWCHAR   = CreateDescr( oledbType:          OleDbType.VarWChar,
                                                                                  dbType:            DbType.String,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_VARWCHAR,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__VARWCHAR.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__String.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__WSTR_BYREF.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__WSTR.Instance );


      /// <summary>
      /// Unlike VARWCHAR, the column reads here use the by-reference WSTR binder, matching the
      /// other long and ANSI string types.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_LONGVARWCHAR  = CreateDescr( oledbType:          OleDbType.LongVarWChar,
                                                                                     dbType:            DbType.String,
                                                                                     nativeDescr:       dbtx.TDBTypeExDescrs.sm_LONGVARWCHAR,
                                                                                     CoreDataTypeExService:   tp.Core_DataTypeExService__LONGVARWCHAR.Instance,
                                                                                     InParamValueBindService: bnd.BindService_ParamIn__String.Instance,
                                                                                     OutParamValueBindCreator: bnd.BindService_ParamOut__WSTR_BYREF.Instance,
                                                                                     GetColumnValueBindService: bnd.BindService_ColumnGet__WSTR_BYREF.Instance );



      /// <summary>
      /// VARBINARY reads columns with the inline BYTES binder, as BINARY does. Output parameters
      /// are still bound by reference.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_VARBINARY  = CreateDescr( oledbType:          OleDbType.VarBinary, 
                                                                                  dbType:            DbType.Binary,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_VARBINARY,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__VARBINARY.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__ArrayByte_as_BYTES.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__BYTES_BYREF.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__BYTES.Instance );


      /// <summary>
      /// This is the only binary entry whose column reads go through the by-reference BYTES binder.
      /// It differs from VARBINARY only in that slot and in its native descriptor and converter
      /// service.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_LONGVARBINARY = CreateDescr( oledbType:          OleDbType.LongVarBinary,
                                                                                     dbType:            DbType.Binary,
                                                                                     nativeDescr:       dbtx.TDBTypeExDescrs.sm_LONGVARBINARY,
                                                                                     CoreDataTypeExService:   tp.Core_DataTypeExService__LONGVARBINARY.Instance,
                                                                                     InParamValueBindService: bnd.BindService_ParamIn__ArrayByte_as_BYTES.Instance,
                                                                                     OutParamValueBindCreator: bnd.BindService_ParamOut__BYTES_BYREF.Instance,
                                                                                     GetColumnValueBindService: bnd.BindService_ColumnGet__BYTES_BYREF.Instance );

      #endregion


      #region singletons -- arrays
      /// <summary>
      /// Every array entry reports DbType.Object, because DbType has no array members. Callers that
      /// pick a descriptor by DbType will never arrive at an array entry that way.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_I2  = CreateDescr( oledbType:          OleDbType.Array_SmallInt,
                                                                                 dbType:            DbType.Object,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_I2,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_I2.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__ArrayInt16.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_I2.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_I2.Instance );



      /// <summary>
      /// The array entries each pair an element-typed input binder with matching output and column
      /// array binders. sm_ARRAY_ERROR reuses this same set.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_I4  = CreateDescr( oledbType:          OleDbType.Array_Integer,
                                                                                 dbType:            DbType.Object,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_I4,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_I4.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__ArrayInt32.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_I4.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_I4.Instance );



      /// <summary>
      /// This entry takes single-precision input arrays and binds them through the R4 array output
      /// and column binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_R4  = CreateDescr( oledbType:          OleDbType.Array_Single,
                                                                                 dbType:            DbType.Object,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_R4,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_R4.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__ArraySingle.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_R4.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_R4.Instance );


      /// <summary>
      /// This entry takes double-precision input arrays and binds them through the R8 array output
      /// and column binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_R8  = CreateDescr( oledbType:          OleDbType.Array_Double,
                                                                                 dbType:            DbType.Object,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_R8,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_R8.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__ArrayDouble.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_R8.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_R8.Instance );


      /// <summary>
      /// Currency arrays use the decimal array binders, just as scalar CY uses the decimal binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_CY  = CreateDescr( oledbType:          OleDbType.Array_Currency,
                                                                                 dbType:            DbType.Object,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_CY,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_CY.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__ArrayDecimal.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DECIMAL.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DECIMAL.Instance );


      /// <summary>
      /// Date arrays use the DBTIMESTAMP array binders, just as scalar DATE uses the DBTIMESTAMP
      /// binders. sm_ARRAY_FILETIME and sm_ARRAY_DBTIMESTAMP share the same set.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_DATE  = CreateDescr( oledbType:          OleDbType.Array_Date,
                                                                                   dbType:            DbType.Object,
                                                                                   nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_DATE,
                                                                                   CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_DATE.Instance,
                                                                                   InParamValueBindService: bnd.BindService_ParamIn__ArrayDateTime.Instance,
                                                                                   OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DBTIMESTAMP.Instance,
                                                                                   GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DBTIMESTAMP.Instance );


      /// <summary>
      /// This entry takes string input arrays and binds them through the BSTR array binders. The
      /// CHAR, WCHAR, XML and VARCHAR family array entries below reuse these same binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_BSTR  = CreateDescr( oledbType:          OleDbType.Array_BStr,
                                                                                   dbType:            DbType.Object,
                                                                                   nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_BSTR,
                                                                                   CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_BSTR.Instance,
                                                                                   InParamValueBindService: bnd.BindService_ParamIn__ArrayString.Instance,
                                                                                   OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BSTR.Instance,
                                                                                   GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BSTR.Instance );


      /// <summary>
      /// IDispatch arrays accept an object array as input but have their own IDISPATCH array output
      /// and column binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_IDISPATCH  = CreateDescr( oledbType:          OleDbType.Array_IDispatch,
                                                                                        dbType:            DbType.Object,
                                                                                        nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_IDISPATCH,
                                                                                        CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_IDISPATCH.Instance,
                                                                                        InParamValueBindService: bnd.BindService_ParamIn__ArrayObject.Instance,
                                                                                        OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_IDISPATCH.Instance,
                                                                                        GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_IDISPATCH.Instance );



      /// <summary>
      /// Error arrays are carried as 32-bit integer arrays, matching scalar sm_ERROR, which is
      /// bound as I4.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_ERROR  = CreateDescr( oledbType:          OleDbType.Array_Error,
                                                                                    dbType:            DbType.Object,
                                                                                    nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_ERROR,
                                                                                    CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_ERROR.Instance,
                                                                                    InParamValueBindService: bnd.BindService_ParamIn__ArrayInt32.Instance,
                                                                                    OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_I4.Instance,
                                                                                    GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_I4.Instance );



      /// <summary>
      /// Boolean arrays have their own BOOL array output and column binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_BOOL  = CreateDescr( oledbType:          OleDbType.Array_Boolean,
                                                                                   dbType:            DbType.Object,
                                                                                   nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_BOOL,
                                                                                   CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_BOOL.Instance,
                                                                                   InParamValueBindService: bnd.BindService_ParamIn__ArrayBoolean.Instance,
                                                                                   OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BOOL.Instance,
                                                                                   GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BOOL.Instance );


      // VARIANT
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_VARIANT  = CreateDescr( oledbType:          OleDbType.Array_Variant,
                                                                                      dbType:            DbType.Object,
                                                                                      nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_VARIANT,
                                                                                      CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_VARIANT.Instance,
                                                                                      InParamValueBindService: bnd.BindService_ParamIn__ArrayObject.Instance,
                                                                                      OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_VARIANT.Instance,
                                                                                      GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_VARIANT.Instance );


      /// <summary>
      /// The output slot here names a BindCreator_ type instead of a BindService_ type, as
      /// sm_IUNKNOWN does. That object must still be accepted as a bnd.BindCreator_ParamOut.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_IUNKNOWN  = CreateDescr( oledbType:          OleDbType.Array_IUnknown,
                                                                                       dbType:            DbType.Object,
                                                                                       nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_IUNKNOWN,
                                                                                       CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_IUNKNOWN.Instance,
                                                                                       InParamValueBindService: bnd.BindService_ParamIn__ArrayObject.Instance,
                                                                                       OutParamValueBindCreator: bnd.BindCreator_ParamOut__ARRAY_IUNKNOWN.Instance,
                                                                                       GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_IUNKNOWN.Instance );


      /// <summary>
      /// This entry uses the decimal array binders, which are shared with ARRAY_CY, ARRAY_NUMERIC
      /// and ARRAY_VARNUMERIC.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_DECIMAL  = CreateDescr( oledbType:          OleDbType.Array_Decimal,
                                                                                      dbType:            DbType.Object,
                                                                                      nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_DECIMAL,
                                                                                      CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_DECIMAL.Instance,
                                                                                      InParamValueBindService: bnd.BindService_ParamIn__ArrayDecimal.Instance,
                                                                                      OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DECIMAL.Instance,
                                                                                      GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DECIMAL.Instance );


      /// <summary>
      /// This entry takes sbyte input arrays and binds them through the I1 array output and column
      /// binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_I1  = CreateDescr( oledbType:          OleDbType.Array_TinyInt,
                                                                                 dbType:            DbType.Object,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_I1,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_I1.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__ArraySByte.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_I1.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_I1.Instance );


      /// <summary>
      /// This entry takes byte input arrays through ArrayByte. Scalar binary entries use
      /// ArrayByte_as_BYTES instead, so a byte[] is bound differently depending on whether the
      /// descriptor is UI1-array or BINARY.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_UI1  = CreateDescr( oledbType:          OleDbType.Array_UnsignedTinyInt,
                                                                                  dbType:            DbType.Object,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_UI1,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_UI1.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__ArrayByte.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_UI1.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_UI1.Instance );


      /// <summary>
      /// This entry takes ushort input arrays and binds them through the UI2 array output and
      /// column binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_UI2  = CreateDescr( oledbType:          OleDbType.Array_UnsignedSmallInt,
                                                                                  dbType:            DbType.Object,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_UI2,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_UI2.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__ArrayUInt16.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_UI2.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_UI2.Instance );


      /// <summary>
      /// This entry takes uint input arrays and binds them through the UI4 array output and column
      /// binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_UI4  = CreateDescr( oledbType:          OleDbType.Array_UnsignedInt,
                                                                                  dbType:            DbType.Object,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_UI4,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_UI4.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__ArrayUInt32.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_UI4.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_UI4.Instance );

      /// <summary>
      /// This entry takes long input arrays and binds them through the I8 array output and column
      /// binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_I8  = CreateDescr( oledbType:          OleDbType.Array_BigInt,
                                                                                 dbType:            DbType.Object,
                                                                                 nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_I8,
                                                                                 CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_I8.Instance,
                                                                                 InParamValueBindService: bnd.BindService_ParamIn__ArrayInt64.Instance,
                                                                                 OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_I8.Instance,
                                                                                 GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_I8.Instance );


      /// <summary>
      /// This entry takes ulong input arrays and binds them through the UI8 array output and column
      /// binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_UI8  = CreateDescr( oledbType:          OleDbType.Array_UnsignedBigInt,
                                                                                  dbType:            DbType.Object,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_UI8,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_UI8.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__ArrayUInt64.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_UI8.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_UI8.Instance );


      /// <summary>
      /// FILETIME arrays take DateTime input and use the DBTIMESTAMP array binders, in the same way
      /// as scalar FILETIME.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_FILETIME  = CreateDescr( oledbType:          OleDbType.Array_Filetime,
                                                                                       dbType:            DbType.Object,
                                                                                       nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_FILETIME,
                                                                                       CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_FILETIME.Instance,
                                                                                       InParamValueBindService: bnd.BindService_ParamIn__ArrayDateTime.Instance,
                                                                                       OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DBTIMESTAMP.Instance,
                                                                                       GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DBTIMESTAMP.Instance );

      /// <summary>
      /// This entry takes Guid input arrays and binds them through the GUID array output and column
      /// binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_GUID  = CreateDescr( oledbType:          OleDbType.Array_Guid,
                                                                                   dbType:            DbType.Object,
                                                                                   nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_GUID,
                                                                                   CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_GUID.Instance,
                                                                                   InParamValueBindService: bnd.BindService_ParamIn__ArrayGuid.Instance,
                                                                                   OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_GUID.Instance,
                                                                                   GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_GUID.Instance );

      /// <summary>
      /// Binary arrays have no binder of their own. They are bound as object arrays through the
      /// VARIANT array binders, so each element travels as a VARIANT. The VARBINARY and
      /// LONGVARBINARY array entries do the same.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_BINARY  = CreateDescr( oledbType:          OleDbType.Array_Binary,
                                                                                     dbType:            DbType.Object,
                                                                                     nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_BINARY,
                                                                                     CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_BINARY.Instance,
                                                                                     InParamValueBindService: bnd.BindService_ParamIn__ArrayObject.Instance,
                                                                                     OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_VARIANT.Instance,
                                                                                     GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_VARIANT.Instance );


      /// <summary>
      /// CHAR arrays are bound as BSTR arrays, so the fixed-length ANSI form is not kept on the
      /// binding side.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_CHAR  = CreateDescr( oledbType:          OleDbType.Array_Char,
                                                                                   dbType:            DbType.Object,
                                                                                   nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_CHAR,
                                                                                   CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_CHAR.Instance,
                                                                                   InParamValueBindService: bnd.BindService_ParamIn__ArrayString.Instance,
                                                                                   OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BSTR.Instance,
                                                                                   GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BSTR.Instance );


      /// <summary>
      /// WCHAR arrays use the same BSTR array binders as CHAR arrays.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_WCHAR  = CreateDescr( oledbType:          OleDbType.Array_WChar,
                                                                                    dbType:            DbType.Object,
                                                                                    nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_WCHAR,
                                                                                    CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_WCHAR.Instance,
                                                                                    InParamValueBindService: bnd.BindService_ParamIn__ArrayString.Instance,
                                                                                    OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BSTR.Instance,
                                                                                    GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BSTR.Instance );


      /// <summary>
      /// NUMERIC arrays share the decimal array binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_NUMERIC  = CreateDescr( oledbType:          OleDbType.Array_Numeric,
                                                                                      dbType:            DbType.Object,
                                                                                      nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_NUMERIC,
                                                                                      CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_NUMERIC.Instance,
                                                                                      InParamValueBindService: bnd.BindService_ParamIn__ArrayDecimal.Instance,
                                                                                      OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DECIMAL.Instance,
                                                                                      GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DECIMAL.Instance );

      /// <summary>
      /// DBDATE arrays take DateTime input but have their own DBDATE array output and column
      /// binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_DBDATE  = CreateDescr( oledbType:          OleDbType.Array_DBDate,
                                                                                     dbType:            DbType.Object,
                                                                                     nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_DBDATE,
                                                                                     CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_DBDATE.Instance,
                                                                                     InParamValueBindService: bnd.BindService_ParamIn__ArrayDateTime.Instance,
                                                                                     OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DBDATE.Instance,
                                                                                     GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DBDATE.Instance );


      /// <summary>
      /// DBTIME arrays take TimeSpan input and bind through the DBTIME array output and column
      /// binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_DBTIME  = CreateDescr( oledbType:          OleDbType.Array_DBTime,
                                                                                     dbType:            DbType.Object,
                                                                                     nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_DBTIME,
                                                                                     CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_DBTIME.Instance,
                                                                                     InParamValueBindService: bnd.BindService_ParamIn__ArrayTimeSpan.Instance,
                                                                                     OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DBTIME.Instance,
                                                                                     GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DBTIME.Instance );


      /// <summary>
      /// This entry uses the same binder set as ARRAY_DATE and ARRAY_FILETIME. It differs only in
      /// its native descriptor and converter service.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_DBTIMESTAMP  = CreateDescr( oledbType:          OleDbType.Array_DBTimeStamp,
                                                                                          dbType:            DbType.Object,
                                                                                          nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_DBTIMESTAMP,
                                                                                          CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_DBTIMESTAMP.Instance,
                                                                                          InParamValueBindService: bnd.BindService_ParamIn__ArrayDateTime.Instance,
                                                                                          OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DBTIMESTAMP.Instance,
                                                                                          GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DBTIMESTAMP.Instance );


      /// <summary>
      /// PROPVARIANT arrays are bound through the VARIANT array binders, as scalar PROPVARIANT is
      /// bound through the VARIANT binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_PROPVARIANT  = CreateDescr( oledbType:          OleDbType.Array_PropVariant,
                                                                                          dbType:            DbType.Object,
                                                                                          nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_PROPVARIANT,
                                                                                          CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_PROPVARIANT.Instance,
                                                                                          InParamValueBindService: bnd.BindService_ParamIn__ArrayObject.Instance,
                                                                                          OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_VARIANT.Instance,
                                                                                          GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_VARIANT.Instance );


      /// <summary>
      /// VARNUMERIC arrays share the decimal array binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_VARNUMERIC  = CreateDescr( oledbType:          OleDbType.Array_VarNumeric,
                                                                                         dbType:            DbType.Object,
                                                                                         nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_VARNUMERIC,
                                                                                         CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_VARNUMERIC.Instance,
                                                                                         InParamValueBindService: bnd.BindService_ParamIn__ArrayDecimal.Instance,
                                                                                         OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DECIMAL.Instance,
                                                                                         GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DECIMAL.Instance );


      /// <summary>
      /// XML arrays are bound as BSTR string arrays.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_XML  = CreateDescr( oledbType:          OleDbType.Array_Xml,
                                                                                  dbType:            DbType.Object,
                                                                                  nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_XML,
                                                                                  CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_XML.Instance,
                                                                                  InParamValueBindService: bnd.BindService_ParamIn__ArrayString.Instance,
                                                                                  OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BSTR.Instance,
                                                                                  GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BSTR.Instance );


      /// <summary>
      /// DBTIME2 arrays take TimeSpan input, as DBTIME arrays do, but have their own DBTIME2 array
      /// output and column binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_DBTIME2  = CreateDescr( oledbType:          OleDbType.Array_DBTime2,
                                                                                      dbType:            DbType.Object,
                                                                                      nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_DBTIME2,
                                                                                      CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_DBTIME2.Instance,
                                                                                      InParamValueBindService: bnd.BindService_ParamIn__ArrayTimeSpan.Instance,
                                                                                      OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DBTIME2.Instance,
                                                                                      GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DBTIME2.Instance );


      /// <summary>
      /// This entry takes DateTimeOffset input arrays and binds them through the DBTIMESTAMPOFFSET
      /// array output and column binders.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_DBTIMESTAMPOFFSET  = CreateDescr( oledbType:          OleDbType.Array_DBTimeStampOffset,
                                                                                                dbType:            DbType.Object,
                                                                                                nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_DBTIMESTAMPOFFSET,
                                                                                                CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_DBTIMESTAMPOFFSET.Instance,
                                                                                                InParamValueBindService: bnd.BindService_ParamIn__ArrayDateTimeOffset.Instance,
                                                                                                OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_DBTIMESTAMPOFFSET.Instance,
                                                                                                GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_DBTIMESTAMPOFFSET.Instance );


      /// <summary>
      /// VARCHAR arrays are bound as BSTR arrays.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_VARCHAR  = CreateDescr( oledbType:          OleDbType.Array_VarChar,
                                                                                      dbType:            DbType.Object,
                                                                                      nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_VARCHAR,
                                                                                      CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_VARCHAR.Instance,
                                                                                      InParamValueBindService: bnd.BindService_ParamIn__ArrayString.Instance,
                                                                                      OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BSTR.Instance,
                                                                                      GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BSTR.Instance );


      /// <summary>
      /// LONGVARCHAR arrays are bound as BSTR arrays.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_LONGVARCHAR  = CreateDescr( oledbType:          OleDbType.Array_LongVarChar,
                                                                                          dbType:            DbType.Object,
                                                                                          nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_LONGVARCHAR,
                                                                                          CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_LONGVARCHAR.Instance,
                                                                                          InParamValueBindService: bnd.BindService_ParamIn__ArrayString.Instance,
                                                                                          OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BSTR.Instance,
                                                                                          GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BSTR.Instance );


      /// <summary>
      /// VARWCHAR arrays are bound as BSTR arrays.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_VARWCHAR  = CreateDescr( oledbType:          OleDbType.Array_VarWChar,
                                                                                       dbType:            DbType.Object,
                                                                                       nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_VARWCHAR,
                                                                                       CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_VARWCHAR.Instance,
                                                                                       InParamValueBindService: bnd.BindService_ParamIn__ArrayString.Instance,
                                                                                       OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BSTR.Instance,
                                                                                       GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BSTR.Instance );


      /// <summary>
      /// LONGVARWCHAR arrays are bound as BSTR arrays.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_LONGVARWCHAR  = CreateDescr( oledbType:          OleDbType.Array_LongVarWChar,
                                                                                           dbType:            DbType.Object,
                                                                                           nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_LONGVARWCHAR,
                                                                                           CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_LONGVARWCHAR.Instance,
                                                                                           InParamValueBindService: bnd.BindService_ParamIn__ArrayString.Instance,
                                                                                           OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_BSTR.Instance,
                                                                                           GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_BSTR.Instance );


      /// <summary>
      /// VARBINARY arrays are bound as VARIANT arrays, the same as ARRAY_BINARY.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_VARBINARY  = CreateDescr( oledbType:          OleDbType.Array_VarBinary,
                                                                                        dbType:            DbType.Object,
                                                                                        nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_VARBINARY,
                                                                                        CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_VARBINARY.Instance,
                                                                                        InParamValueBindService: bnd.BindService_ParamIn__ArrayObject.Instance,
                                                                                        OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_VARIANT.Instance,
                                                                                        GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_VARIANT.Instance );


      /// <summary>
      /// LONGVARBINARY arrays are bound as VARIANT arrays, the same as ARRAY_BINARY.
      /// </summary>
      public static readonly DataType_OleDbTypeDescr sm_ARRAY_LONGVARBINARY  = CreateDescr( oledbType:          OleDbType.Array_LongVarBinary,
                                                                                            dbType:            DbType.Object,
                                                                                            nativeDescr:       dbtx.TDBTypeExDescrs.sm_ARRAY_LONGVARBINARY,
                                                                                            CoreDataTypeExService:   tp.Core_DataTypeExService__ARRAY_LONGVARBINARY.Instance,
                                                                                            InParamValueBindService: bnd.BindService_ParamIn__ArrayObject.Instance,
                                                                                            OutParamValueBindCreator: bnd.BindService_ParamOut__ARRAY_VARIANT.Instance,
                                                                                            GetColumnValueBindService: bnd.BindService_ColumnGet__ARRAY_VARIANT.Instance );
      #endregion
   }
}
