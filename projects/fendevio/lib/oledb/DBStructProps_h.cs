/*
 * Declares the transaction commit-type codes, one named-parameter rule constant and an internal
 * interface that hands out one instance of each OLE DB and COM structure type declared in
 * DBStructProps. In XACTTC, SYNC, ASYNC and XACTTC_SYNC are aliases, so several names share one
 * number.
 */
using System.Runtime.CompilerServices;

namespace fendevio.lib.oledb
{
////////////////////////////////////////////////////////////////////////////////
public enum XACTTC : uint
{
    NONE = 0,
    SYNC_PHASEONE = 1,
    SYNC_PHASETWO = 2,
    /// <summary>
    /// SYNC takes the value of SYNC_PHASETWO, so it is 2, not 1, and XACTTC_SYNC is 2 as well; a
    /// switch cannot have separate case labels for SYNC and SYNC_PHASETWO because equal constants
    /// collide.
    /// </summary>
    SYNC = SYNC_PHASETWO,
    ASYNC_PHASEONE = 4,
    ASYNC = ASYNC_PHASEONE,
    XACTTC_SYNC = SYNC
}
////////////////////////////////////////////////////////////////////////////////
public static class IBP_PROPVAL__NAMED_PARAM_RULES
{
    /// <summary>
    /// As a const, this value is compiled into every caller as the literal 1, so changing it here
    /// only takes effect once the callers are rebuilt.
    /// </summary>
    public const int SAVE_PREFIX = 1;
} // class IBP_PROPVAL__NAMED_PARAM_RULES
////////////////////////////////////////////////////////////////////////////////
internal interface TDBStructProps_Provider
{
/// <summary>
/// Each getter returns one struct type from DBStructProps. The interface is internal, so only this
/// assembly can implement or call it.
/// </summary>
DBStructProps.tagDBPROPINFO Get_DBPROPINFO();
DBStructProps.tagDBPROPINFOSET Get_DBPROPINFOSET();
DBStructProps.tagDBPROPIDSET Get_DBPROPIDSET();
DBStructProps.tagDBPROPSET Get_DBPROPSET();
DBStructProps.tagDBPROP Get_DBPROP();
DBStructProps.tagERRORINFO Get_ERRORINFO();
DBStructProps.tagXACTUOW Get_XACTUOW();
DBStructProps.tagXACTTRANSINFO Get_XACTTRANSINFO();
DBStructProps.tagDBPARAMBINDINFO Get_DBPARAMBINDINFO();
DBStructProps.tagDBPARAMINFO Get_DBPARAMINFO();
DBStructProps.tagDBCOLUMNINFO Get_DBCOLUMNINFO();
DBStructProps.tagDBID Get_DBID();
DBStructProps.tagDBBINDING Get_DBBINDING();
DBStructProps.tagDBOBJECT Get_DBOBJECT();
DBStructProps.tagDBBINDDATAHEADER Get_DBBINDDATAHEADER();
DBStructProps.tagDBPARAMS Get_DBPARAMS();
DBStructProps.tagGUID Get_GUID();
DBStructProps.tagVARIANT Get_VARIANT();
DBStructProps.tagPROPVARIANT Get_PROPVARIANT();
DBStructProps.tagDBTIMESTAMP Get_DBTIMESTAMP();
DBStructProps.tagDBTIME Get_DBTIME();
DBStructProps.tagDBTIME2 Get_DBTIME2();
DBStructProps.tagDBDATE Get_DBDATE();
DBStructProps.tagDBTIMESTAMPOFFSET Get_DBTIMESTAMPOFFSET();
DBStructProps.tagFILETIME Get_FILETIME();
DBStructProps.tagCY Get_CY();
DBStructProps.tagDECIMAL Get_DECIMAL();
DBStructProps.tagDBNUMERIC Get_DBNUMERIC();
DBStructProps.tagDBVECTOR Get_DBVECTOR();
DBStructProps.tagDBLITERALINFO Get_DBLITERALINFO();
} // interface TDBStructProps_Provider
////////////////////////////////////////////////////////////////////////////////
} // namespace
