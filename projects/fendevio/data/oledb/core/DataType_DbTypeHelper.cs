/*
 * Maps a DbType to its OLE DB type descriptor, using the enum's numeric value as an index into a
 * fixed table.
 */
using fendevio.lib.oledb;
using System;
using System.Data;

namespace fendevio.data.oledb.core
{
    internal static class DataType_DbTypeHelper
    {
        #region public methods
        //
        //
        public static DataType_OleDbTypeDescr GetTypeDescr(DbType typeID)
        {
            // Values below 0, values at or past the table length, and 24 all give null. For
            // example, DbType.Int32 (11) gives sm_I4.
            Int32 _typeID = (Int32)typeID;
            if (_typeID < (Int32)DbType.AnsiString) // DbType.AnsiString=0
                return null;
            else if (_typeID >= sm_Data.Length)
                return null;
            else return sm_Data[_typeID];
        }
        #endregion public methods


        #region private readonly data
        /// <summary>
        /// The entry order must follow the numeric DbType values exactly, because the index is the
        /// lookup key. Slot 24 is kept as null so that the later members stay at their own
        /// positions.
        /// </summary>
        private readonly static DataType_OleDbTypeDescr[] sm_Data = new DataType_OleDbTypeDescr[]
        {
            DataType_OleDbTypeDescrs.sm_VARCHAR, // DbType.AnsiString,	// 0
            DataType_OleDbTypeDescrs.sm_VARBINARY, // DbType.Binary,	// 1
            DataType_OleDbTypeDescrs.sm_UI1, // DbType.Byte,		// 2
            DataType_OleDbTypeDescrs.sm_BOOL, // DbType.Boolean,	// 3
            DataType_OleDbTypeDescrs.sm_CY, // DbType.Currency,		// 4
            DataType_OleDbTypeDescrs.sm_DBDATE, // DbType.Date,		// 5
            DataType_OleDbTypeDescrs.sm_DBTIMESTAMP_DateTime, // DbType.DateTime,	// 6
            DataType_OleDbTypeDescrs.sm_DECIMAL, // DbType.Decimal,	// 7
        
            DataType_OleDbTypeDescrs.sm_R8,  //DbType.Double,		// 8
            DataType_OleDbTypeDescrs.sm_GUID, // DbType.Guid,		// 9
            DataType_OleDbTypeDescrs.sm_I2, // DbType.Int16,		// 10
            DataType_OleDbTypeDescrs.sm_I4, // DbType.Int32,		// 11
            DataType_OleDbTypeDescrs.sm_I8, // DbType.Int64,		// 12
            DataType_OleDbTypeDescrs.sm_VARIANT, // DbType.Object,	// 13
            DataType_OleDbTypeDescrs.sm_I1, // DbType.SByte,		// 14
            DataType_OleDbTypeDescrs.sm_R4, // DbType.Single,	// 15
        
            DataType_OleDbTypeDescrs.sm_VARWCHAR, // DbType.String,	// 16
            DataType_OleDbTypeDescrs.sm_DBTIME2, // DbType.Time,		// 17
            DataType_OleDbTypeDescrs.sm_UI2, // DbType.UInt16,	// 18
            DataType_OleDbTypeDescrs.sm_UI4, // DbType.UInt32,	// 19
            DataType_OleDbTypeDescrs.sm_UI8, // DbType.UInt64,  // 20
            DataType_OleDbTypeDescrs.sm_VARNUMERIC, // DbType.VarNumeric,// 21
            DataType_OleDbTypeDescrs.sm_CHAR, // DbType.AnsiStringFixedLength,  // 22
            DataType_OleDbTypeDescrs.sm_WCHAR, // DbType.StringFixedLength,  // 23
        
            null, // 24 (no DbType member)
            DataType_OleDbTypeDescrs.sm_XML, // DbType.Xml,  // 25
            DataType_OleDbTypeDescrs.sm_DBTIMESTAMP_DateTime2, // DbType.DateTime2,  // 26
            DataType_OleDbTypeDescrs.sm_DBTIMESTAMPOFFSET, // DbType.DateTimeOffset,  // 27
        };
        #endregion private readonly data
    }
}
