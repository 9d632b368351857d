namespace fendevio.lib.oledb
{
    ///<summary><c>OLE DB</c> data structures - property descriptors for 64-bit platforms or equivalent</summary>
    internal class TDBStructProps_Provider__win64 : TDBStructProps_Provider
    {
        /// <summary>Property offset descriptor for <c>DBPROPINFO</c> data structure</summary>
        public DBStructProps.tagDBPROPINFO Get_DBPROPINFO() { DBStructProps.tagDBPROPINFO desc = new DBStructProps.tagDBPROPINFO() ; desc.OffsetOf_pwszDescription = 0;desc.OffsetOf_dwPropertyID = 8;desc.OffsetOf_dwFlags = 12;desc.OffsetOf_vtType = 16;desc.OffsetOf_vValues = 24;desc.SizeOf = 48;return desc; }
        /// <summary>Property offset descriptor for <c>DBPROPINFOSET</c> data structure</summary>
        public DBStructProps.tagDBPROPINFOSET Get_DBPROPINFOSET() { DBStructProps.tagDBPROPINFOSET desc = new DBStructProps.tagDBPROPINFOSET() ; desc.OffsetOf_rgPropertyInfos = 0;desc.OffsetOf_cPropertyInfos = 8;desc.OffsetOf_guidPropertySet = 12;desc.SizeOf = 32;return desc; }
        /// <summary>Property offset descriptor for <c>DBPROPIDSET</c> data structure</summary>
        public DBStructProps.tagDBPROPIDSET Get_DBPROPIDSET() { DBStructProps.tagDBPROPIDSET desc = new DBStructProps.tagDBPROPIDSET() ; desc.OffsetOf_rgPropertyIDs = 0;desc.OffsetOf_cPropertyIDs = 8;desc.OffsetOf_guidPropertySet = 12;desc.SizeOf = 32;return desc; }
        /// <summary>Property offset descriptor for <c>DBPROPSET</c> data structure</summary>
        public DBStructProps.tagDBPROPSET Get_DBPROPSET() { DBStructProps.tagDBPROPSET desc = new DBStructProps.tagDBPROPSET() ; desc.OffsetOf_rgProperties = 0;desc.OffsetOf_cProperties = 8;desc.OffsetOf_guidPropertySet = 12;desc.SizeOf = 32;return desc; }
        /// <summary>Property offset descriptor for <c>DBPROP</c> data structure</summary>
        public DBStructProps.tagDBPROP Get_DBPROP() { DBStructProps.tagDBPROP desc = new DBStructProps.tagDBPROP() ; desc.OffsetOf_dwPropertyID = 0;desc.OffsetOf_dwOptions = 4;desc.OffsetOf_dwStatus = 8;desc.OffsetOf_colid = 16;desc.OffsetOf_vValue = 48;desc.SizeOf = 72;return desc; }
        /// <summary>Property offset descriptor for <c>ERRORINFO</c> data structure</summary>
        public DBStructProps.tagERRORINFO Get_ERRORINFO() { DBStructProps.tagERRORINFO desc = new DBStructProps.tagERRORINFO() ; desc.OffsetOf__hrError = 0;desc.OffsetOf__dwMinor = 4;desc.OffsetOf__clsid = 8;desc.OffsetOf__iid = 24;desc.OffsetOf__dispid = 40;desc.SizeOf = 44;return desc; }
        /// <summary>Property offset descriptor for <c>XACTUOW</c> data structure</summary>
        public DBStructProps.tagXACTUOW Get_XACTUOW() { DBStructProps.tagXACTUOW desc = new DBStructProps.tagXACTUOW() ; desc.OffsetOf__rgb = 0;desc.SizeOf = 16;return desc; }
        /// <summary>Property offset descriptor for <c>XACTTRANSINFO</c> data structure</summary>
        public DBStructProps.tagXACTTRANSINFO Get_XACTTRANSINFO() { DBStructProps.tagXACTTRANSINFO desc = new DBStructProps.tagXACTTRANSINFO() ; desc.OffsetOf__uow = 0;desc.OffsetOf__isoLevel = 16;desc.OffsetOf__isoFlags = 20;desc.OffsetOf__grfTCSupported = 24;desc.OffsetOf__grfRMSupported = 28;desc.OffsetOf__grfTCSupportedRetaining = 32;desc.OffsetOf__grfRMSupportedRetaining = 36;desc.SizeOf = 40;return desc; }
        /// <summary>Property offset descriptor for <c>DBPARAMBINDINFO</c> data structure</summary>
        public DBStructProps.tagDBPARAMBINDINFO Get_DBPARAMBINDINFO() { DBStructProps.tagDBPARAMBINDINFO desc = new DBStructProps.tagDBPARAMBINDINFO() ; desc.OffsetOf__pwszDataSourceType = 0;desc.OffsetOf__pwszName = 8;desc.OffsetOf__ulParamSize = 16;desc.OffsetOf__dwFlags = 24;desc.OffsetOf__bPrecision = 28;desc.OffsetOf__bScale = 29;desc.SizeOf = 32;return desc; }
        /// <summary>Property offset descriptor for <c>DBPARAMINFO</c> data structure</summary>
        public DBStructProps.tagDBPARAMINFO Get_DBPARAMINFO() { DBStructProps.tagDBPARAMINFO desc = new DBStructProps.tagDBPARAMINFO() ; desc.OffsetOf__dwFlags = 0;desc.OffsetOf__iOrdinal = 8;desc.OffsetOf__pwszName = 16;desc.OffsetOf__pTypeInfo = 24;desc.OffsetOf__ulParamSize = 32;desc.OffsetOf__wType = 40;desc.OffsetOf__bPrecision = 42;desc.OffsetOf__bScale = 43;desc.SizeOf = 48;return desc; }
        /// <summary>Property offset descriptor for <c>DBCOLUMNINFO</c> data structure</summary>
        public DBStructProps.tagDBCOLUMNINFO Get_DBCOLUMNINFO() { DBStructProps.tagDBCOLUMNINFO desc = new DBStructProps.tagDBCOLUMNINFO() ; desc.OffsetOf__pwszName = 0;desc.OffsetOf__pTypeInfo = 8;desc.OffsetOf__iOrdinal = 16;desc.OffsetOf__dwFlags = 24;desc.OffsetOf__ulColumnSize = 32;desc.OffsetOf__wType = 40;desc.OffsetOf__bPrecision = 42;desc.OffsetOf__bScale = 43;desc.OffsetOf__columnid = 48;desc.SizeOf = 80;return desc; }
        /// <summary>Property offset descriptor for <c>DBID</c> data structure</summary>
        public DBStructProps.tagDBID Get_DBID() { DBStructProps.tagDBID desc = new DBStructProps.tagDBID() ; desc.OffsetOf__uGuid = 0;desc.OffsetOf__uGuid_guid = 0;desc.OffsetOf__uGuid_pguid = 0;desc.OffsetOf__eKind = 16;desc.OffsetOf__uName = 24;desc.OffsetOf__uName_pwszName = 24;desc.OffsetOf__uName_ulPropid = 24;desc.SizeOf = 32;return desc; }
        /// <summary>Property offset descriptor for <c>DBBINDING</c> data structure</summary>
        public DBStructProps.tagDBBINDING Get_DBBINDING() { DBStructProps.tagDBBINDING desc = new DBStructProps.tagDBBINDING() ; desc.OffsetOf__iOrdinal = 0;desc.OffsetOf__obValue = 8;desc.OffsetOf__obLength = 16;desc.OffsetOf__obStatus = 24;desc.OffsetOf__pTypeInfo = 32;desc.OffsetOf__pObject = 40;desc.OffsetOf__pBindExt = 48;desc.OffsetOf__dwPart = 56;desc.OffsetOf__dwMemOwner = 60;desc.OffsetOf__eParamIO = 64;desc.OffsetOf__cbMaxLen = 72;desc.OffsetOf__dwFlags = 80;desc.OffsetOf__wType = 84;desc.OffsetOf__bPrecision = 86;desc.OffsetOf__bScale = 87;desc.SizeOf = 88;return desc; }
        /// <summary>Property offset descriptor for <c>DBOBJECT</c> data structure</summary>
        public DBStructProps.tagDBOBJECT Get_DBOBJECT() { DBStructProps.tagDBOBJECT desc = new DBStructProps.tagDBOBJECT() ; desc.OffsetOf__dwFlags = 0;desc.OffsetOf__iid = 4;desc.SizeOf = 20;return desc; }
        /// <summary>Property offset descriptor for <c>DBBINDDATAHEADER</c> data structure</summary>
        public DBStructProps.tagDBBINDDATAHEADER Get_DBBINDDATAHEADER() { DBStructProps.tagDBBINDDATAHEADER desc = new DBStructProps.tagDBBINDDATAHEADER() ; desc.OffsetOf__Status = 0;desc.OffsetOf__Length = 8;desc.OffsetOf__Value = 16;desc.SizeOf = 16;return desc; }
        /// <summary>Property offset descriptor for <c>DBPARAMS</c> data structure</summary>
        public DBStructProps.tagDBPARAMS Get_DBPARAMS() { DBStructProps.tagDBPARAMS desc = new DBStructProps.tagDBPARAMS() ; desc.OffsetOf__pData = 0;desc.OffsetOf__cParamSets = 8;desc.OffsetOf__hAccessor = 16;desc.SizeOf = 24;return desc; }
        /// <summary>Property offset descriptor for <c>GUID</c> data structure</summary>
        public DBStructProps.tagGUID Get_GUID() { DBStructProps.tagGUID desc = new DBStructProps.tagGUID() ; desc.SizeOf = 16;return desc; }
        /// <summary>Property offset descriptor for <c>VARIANT</c> data structure</summary>
        public DBStructProps.tagVARIANT Get_VARIANT() { DBStructProps.tagVARIANT desc = new DBStructProps.tagVARIANT() ; desc.SizeOf = 24;return desc; }
        /// <summary>Property offset descriptor for <c>PROPVARIANT</c> data structure</summary>
        public DBStructProps.tagPROPVARIANT Get_PROPVARIANT() { DBStructProps.tagPROPVARIANT desc = new DBStructProps.tagPROPVARIANT() ; desc.SizeOf = 24;return desc; }
        /// <summary>Property offset descriptor for <c>DBTIMESTAMP</c> data structure</summary>
        public DBStructProps.tagDBTIMESTAMP Get_DBTIMESTAMP() { DBStructProps.tagDBTIMESTAMP desc = new DBStructProps.tagDBTIMESTAMP() ; desc.OffsetOf__year = 0;desc.OffsetOf__month = 2;desc.OffsetOf__day = 4;desc.OffsetOf__hour = 6;desc.OffsetOf__minute = 8;desc.OffsetOf__second = 10;desc.OffsetOf__fraction = 12;desc.SizeOf = 16;return desc; }
        /// <summary>Property offset descriptor for <c>DBTIME</c> data structure</summary>
        public DBStructProps.tagDBTIME Get_DBTIME() { DBStructProps.tagDBTIME desc = new DBStructProps.tagDBTIME() ; desc.OffsetOf__hour = 0;desc.OffsetOf__minute = 2;desc.OffsetOf__second = 4;desc.SizeOf = 6;return desc; }
        /// <summary>Property offset descriptor for <c>DBTIME2</c> data structure</summary>
        public DBStructProps.tagDBTIME2 Get_DBTIME2() { DBStructProps.tagDBTIME2 desc = new DBStructProps.tagDBTIME2() ; desc.OffsetOf__hour = 0;desc.OffsetOf__minute = 2;desc.OffsetOf__second = 4;desc.OffsetOf__fraction = 8;desc.SizeOf = 12;return desc; }
        /// <summary>Property offset descriptor for <c>DBDATE</c> data structure</summary>
        public DBStructProps.tagDBDATE Get_DBDATE() { DBStructProps.tagDBDATE desc = new DBStructProps.tagDBDATE() ; desc.OffsetOf__year = 0;desc.OffsetOf__month = 2;desc.OffsetOf__day = 4;desc.SizeOf = 6;return desc; }
        /// <summary>Property offset descriptor for <c>DBTIMESTAMPOFFSET</c> data structure</summary>
        public DBStructProps.tagDBTIMESTAMPOFFSET Get_DBTIMESTAMPOFFSET() { DBStructProps.tagDBTIMESTAMPOFFSET desc = new DBStructProps.tagDBTIMESTAMPOFFSET() ; desc.OffsetOf__year = 0;desc.OffsetOf__month = 2;desc.OffsetOf__day = 4;desc.OffsetOf__hour = 6;desc.OffsetOf__minute = 8;desc.OffsetOf__second = 10;desc.OffsetOf__fraction = 12;desc.OffsetOf__timezone_hour = 16;desc.OffsetOf__timezone_minute = 18;desc.SizeOf = 20;return desc; }
        /// <summary>Property offset descriptor for <c>FILETIME</c> data structure</summary>
        public DBStructProps.tagFILETIME Get_FILETIME() { DBStructProps.tagFILETIME desc = new DBStructProps.tagFILETIME() ; desc.OffsetOf__dwLowDateTime = 0;desc.OffsetOf__dwHighDateTime = 4;desc.SizeOf = 8;return desc; }
        /// <summary>Property offset descriptor for <c>CY</c> data structure</summary>
        public DBStructProps.tagCY Get_CY() { DBStructProps.tagCY desc = new DBStructProps.tagCY() ; desc.SizeOf = 8;return desc; }
        /// <summary>Property offset descriptor for <c>DECIMAL</c> data structure</summary>
        public DBStructProps.tagDECIMAL Get_DECIMAL() { DBStructProps.tagDECIMAL desc = new DBStructProps.tagDECIMAL() ; desc.OffsetOf__wReserved = 0;desc.OffsetOf__scale = 2;desc.OffsetOf__sign = 3;desc.OffsetOf__signscale = 2;desc.OffsetOf__Hi32 = 4;desc.OffsetOf__Lo32 = 8;desc.OffsetOf__Mid32 = 12;desc.OffsetOf__Lo64 = 8;desc.SizeOf = 16;return desc; }
        /// <summary>Property offset descriptor for <c>DBNUMERIC</c> data structure</summary>
        public DBStructProps.tagDBNUMERIC Get_DBNUMERIC() { DBStructProps.tagDBNUMERIC desc = new DBStructProps.tagDBNUMERIC() ; desc.SizeOf = 19;return desc; }
        /// <summary>Property offset descriptor for <c>DBVECTOR</c> data structure</summary>
        public DBStructProps.tagDBVECTOR Get_DBVECTOR() { DBStructProps.tagDBVECTOR desc = new DBStructProps.tagDBVECTOR() ; desc.OffsetOf__size = 0;desc.OffsetOf__ptr = 8;desc.SizeOf = 16;return desc; }
        /// <summary>Property offset descriptor for <c>DBLITERALINFO</c> data structure</summary>
        public DBStructProps.tagDBLITERALINFO Get_DBLITERALINFO() { DBStructProps.tagDBLITERALINFO desc = new DBStructProps.tagDBLITERALINFO() ; desc.OffsetOf__pwszLiteralValue = 0;desc.OffsetOf__pwszInvalidChars = 8;desc.OffsetOf__pwszInvalidStartingChars = 16;desc.OffsetOf__lt = 24;desc.OffsetOf__fSupported = 28;desc.OffsetOf__cchMaxLen = 32;desc.SizeOf = 40;return desc; }
    }
}
