/*
 * Gives the data provider one place to get the Type objects used in type checks and mappings. Core
 * CLR and library types are forwarded from fendevio.lib.TypeCache, while System.Data enums and
 * this assembly's own types come from typeof. All fields are static readonly and are set during
 * type initialization in declaration order. MapVarType reads them only when called, after
 * initialization has run, so it never sees an unset field.
 */
using System;
using System.Data;
using System.Data.Common;

namespace fendevio.data.oledb.structure
{
//============================================================================

internal static class Structure_TypeCache
{
 #region 1. TYPE OF BASE MANAGED DATA TYPES

    /// <summary>
    /// Every managed type handle here is read from fendevio.lib.TypeCache, so type comparisons in
    /// this assembly and in the library use the same Type objects.
    /// </summary>
    public static readonly Type TypeOf__System_Object   =  fendevio.lib.TypeCache.TypeOf__System_Object;

    /// <summary>
    /// The signed integer types are listed by width, in the same order as the I1 to I8 cases that
    /// MapVarType maps to them.
    /// </summary>
    public static readonly Type TypeOf__System_SByte    =  fendevio.lib.TypeCache.TypeOf__System_SByte;
    public static readonly Type TypeOf__System_Int16    =  fendevio.lib.TypeCache.TypeOf__System_Int16;
    public static readonly Type TypeOf__System_Int32    =  fendevio.lib.TypeCache.TypeOf__System_Int32;
    public static readonly Type TypeOf__System_Int64    =  fendevio.lib.TypeCache.TypeOf__System_Int64;

    /// <summary>
    /// Unsigned counterparts. UIntPtr is cached, but no case in MapVarType returns it.
    /// </summary>
    public static readonly Type TypeOf__System_Byte   =  fendevio.lib.TypeCache.TypeOf__System_Byte;
    public static readonly Type TypeOf__System_UInt16 =  fendevio.lib.TypeCache.TypeOf__System_UInt16;
    public static readonly Type TypeOf__System_UInt32 =  fendevio.lib.TypeCache.TypeOf__System_UInt32;
    public static readonly Type TypeOf__System_UInt64 =  fendevio.lib.TypeCache.TypeOf__System_UInt64;
    public static readonly Type TypeOf__System_UIntPtr =  fendevio.lib.TypeCache.TypeOf__System_UIntPtr;

    public static readonly Type TypeOf__System_Single   =  fendevio.lib.TypeCache.TypeOf__System_Single;
    public static readonly Type TypeOf__System_Double   =  fendevio.lib.TypeCache.TypeOf__System_Double;
    public static readonly Type TypeOf__System_Decimal  =  fendevio.lib.TypeCache.TypeOf__System_Decimal;

    public static readonly Type TypeOf__System_Boolean  =  fendevio.lib.TypeCache.TypeOf__System_Boolean;
    public static readonly Type TypeOf__System_Char     =  fendevio.lib.TypeCache.TypeOf__System_Char;
    public static readonly Type TypeOf__System_String   =  fendevio.lib.TypeCache.TypeOf__System_String;

    public static readonly Type TypeOf__System_Guid             =  fendevio.lib.TypeCache.TypeOf__System_Guid;
    public static readonly Type TypeOf__System_DateTime         =  fendevio.lib.TypeCache.TypeOf__System_DateTime;
    public static readonly Type TypeOf__System_TimeSpan         =  fendevio.lib.TypeCache.TypeOf__System_TimeSpan;
    public static readonly Type TypeOf__System_DateTimeOffset   =  fendevio.lib.TypeCache.TypeOf__System_DateTimeOffset;

    /// <summary>
    /// Array and the element-specific array entries are distinct Type objects. An equality check
    /// against the Array entry does not match a concrete array type; that needs IsAssignableFrom.
    /// </summary>
    public static readonly Type TypeOf__System_Array      =  fendevio.lib.TypeCache.TypeOf__System_Array;
    public static readonly Type TypeOf__System_Array_Byte =  fendevio.lib.TypeCache.TypeOf__System_Array_Byte;
    public static readonly Type TypeOf__System_Array_Char =  fendevio.lib.TypeCache.TypeOf__System_Array_Char;

    public static readonly Type TypeOf__System_Type       =  fendevio.lib.TypeCache.TypeOf__System_Type;
    /// <summary>
    /// MapVarType returns this type for a NULL variant, which matches the DBNull.Value that
    /// GetAsDBValue-style code uses for a missing value.
    /// </summary>
    public static readonly Type TypeOf__System_DBNull     =  fendevio.lib.TypeCache.TypeOf__System_DBNull;

    #endregion

 #region 2. MANAGED TYPES RELATED TO System.Data

    /// <summary>
    /// These System.Data enums are taken directly with typeof and not forwarded from
    /// fendevio.lib.TypeCache.
    /// </summary>
    public static readonly Type TypeOf__SystemData_IsolationLevel   =  typeof(System.Data.IsolationLevel);

    public static readonly Type TypeOf__SystemData_ParameterDirection   =  typeof(System.Data.ParameterDirection);
    public static readonly Type TypeOf__SystemData_DbType               =  typeof(System.Data.DbType);

    public static readonly Type TypeOf__SystemData_DataRowVersion    =  typeof(System.Data.DataRowVersion);
    public static readonly Type TypeOf__SystemData_CommandBehavior  =  typeof(System.Data.CommandBehavior);
    public static readonly Type TypeOf__SystemData_CommandType      =  typeof(System.Data.CommandType);
    public static readonly Type TypeOf__SystemData_UpdateRowSource  =  typeof(System.Data.UpdateRowSource);

    public static readonly Type TypeOf__SystemDataCommon_GroupByBehavior    =  typeof(System.Data.Common.GroupByBehavior);
    public static readonly Type TypeOf__SystemDataCommon_IdentifierCase     =  typeof(System.Data.Common.IdentifierCase);
    public static readonly Type TypeOf__SystemDataCommon_SupportedJoinOperators  =  typeof(System.Data.Common.SupportedJoinOperators);

    #endregion

 #region 3. MANAGED TYPES RELATED TO VARIOUS BASE SERVICE COMPONENTS

    /// <summary>
    /// These are abstract base types. A concrete reader or stream matches them only through
    /// IsAssignableFrom or IsInstanceOfType, not through Type equality.
    /// </summary>
    public static readonly Type TypeOf__SystemIO_TextReader =  fendevio.lib.TypeCache.TypeOf__SystemIO_TextReader;
    public static readonly Type TypeOf__SystemIO_Stream     =  fendevio.lib.TypeCache.TypeOf__SystemIO_Stream;

    #endregion

 #region 4.A. MANAGED TYPES RELATED TO fendevio.lib, com _COMLib

    /// <summary>
    /// Library-specific enum and structure types are forwarded unchanged from the library cache, in
    /// the same way as the base types in region 1.
    /// </summary>
    public static readonly Type TypeOf__ComLib_HResultCode  =  fendevio.lib.TypeCache.TypeOf__ComLib_HResultCode;

    #endregion

 #region 4.B. MANAGED TYPES RELATED TO fendevio.lib, oleauto _OleAutoLib

    public static readonly Type TypeOf__OleAutoLib_VarTypeCode  =  fendevio.lib.TypeCache.TypeOf__OleAutoLib_VarTypeCode;

    #endregion

 #region 4.C. MANAGED TYPES RELATED TO fendevio.lib, oledb _OleDbLib

    public static readonly Type TypeOf__OleDbLib__DBPROPVAL__CONNECTIONSTATUS =  fendevio.lib.TypeCache.TypeOf__OleDbLib__DBPROPVAL__CONNECTIONSTATUS;

    public static readonly Type TypeOf__OleDbLib_DBPROPSTATUS =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBPROPSTATUS;

    public static readonly Type TypeOf__OleDbLib_DBPROPOPTIONS =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBPROPOPTIONS;
    public static readonly Type TypeOf__OleDbLib_DBPROPFLAGS   =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBPROPFLAGS;

    public static readonly Type TypeOf__OleDbLib_DBSTATUS     =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBSTATUS;
    public static readonly Type TypeOf__OleDbLib_DBBINDSTATUS =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBBINDSTATUS;

    public static readonly Type TypeOf__OleDbLib_DBPARAMIO    =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBPARAMIO;
    public static readonly Type TypeOf__OleDbLib_DBPARAMFLAGS =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBPARAMFLAGS;

    public static readonly Type TypeOf__OleDbLib_DBCOLUMNFLAGS =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBCOLUMNFLAGS;

    public static readonly Type TypeOf__OleDbLib_DBTypeCode =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBTypeCode;


    /// <summary>
    /// Each date and time structure has its own Type entry, so code that compares against them must
    /// test each one separately. A match on one says nothing about the others.
    /// </summary>
    public static readonly Type TypeOf__OleDbLib_tagDBDATE  =  fendevio.lib.TypeCache.TypeOf__OleDbLib_tagDBDATE;
    public static readonly Type TypeOf__OleDbLib_tagDBTIME  =  fendevio.lib.TypeCache.TypeOf__OleDbLib_tagDBTIME;
    public static readonly Type TypeOf__OleDbLib_tagDBTIME2  =  fendevio.lib.TypeCache.TypeOf__OleDbLib_tagDBTIME2;
    public static readonly Type TypeOf__OleDbLib_tagDBTIMESTAMP  =  fendevio.lib.TypeCache.TypeOf__OleDbLib_tagDBTIMESTAMP;
    public static readonly Type TypeOf__OleDbLib_tagDBTIMESTAMPOFFSET  =  fendevio.lib.TypeCache.TypeOf__OleDbLib_tagDBTIMESTAMPOFFSET;


    public static readonly Type TypeOf__OleDbLib_DBLITERAL  =  fendevio.lib.TypeCache.TypeOf__OleDbLib_DBLITERAL;

    #endregion

 #region 4.D. MANAGED TYPES RELATED TO fendevio.lib, structure _StructureLib

    public static readonly Type TypeOf__StructureLib_IErrorText          =  fendevio.lib.TypeCache.TypeOf__StructureLib_IErrorText;

    #endregion

 #region 5. MANAGED TYPES RELATED TO IBProvider ADO .Net

    /// <summary>
    /// Types declared in this assembly are cached with typeof, not taken from
    /// fendevio.lib.TypeCache.
    /// </summary>
    public static readonly Type TypeOf__ErrSourceID   =  typeof(ErrSourceID);
    public static readonly Type TypeOf__ErrMessageID  =  typeof(ErrMessageID);

    /// <summary>
    /// These provider classes are declared in this assembly, so typeof binds each entry to the
    /// exact type compiled here.
    /// </summary>
    public static readonly Type TypeOf__OleDbType  =  typeof(OleDbType);
    public static readonly Type TypeOf__OleDbConnectionStringBuilder  =  typeof(OleDbConnectionStringBuilder);
    public static readonly Type TypeOf__OleDbConnection             =  typeof(OleDbConnection);
    public static readonly Type TypeOf__OleDbTransaction            =  typeof(OleDbTransaction);
    public static readonly Type TypeOf__OleDbCommand                =  typeof(OleDbCommand);
    public static readonly Type TypeOf__OleDbParameter              =  typeof(OleDbParameter);
    public static readonly Type TypeOf__OleDbDataReader             =  typeof(OleDbDataReader);
    public static readonly Type TypeOf__OleDbDataAdapter            =  typeof(OleDbDataAdapter);
    public static readonly Type TypeOf__OleDbCommandBuilder         =  typeof(OleDbCommandBuilder);
    public static readonly Type TypeOf__OleDbRowUpdatingEventArgs   =  typeof(OleDbRowUpdatingEventArgs);
    public static readonly Type TypeOf__OleDbRowUpdatedEventArgs    =  typeof(OleDbRowUpdatedEventArgs);

    /// <summary>
    /// A nested type is cached as well. typeof names it through its containing class, so moving the
    /// type out of that class means this line must change.
    /// </summary>
    public static readonly Type TypeOf__OleDbPropertiesValues_NetProvider_NestedTransRules  =  typeof(OleDbPropertiesValues.NetProvider.NestedTransRules);

    #endregion

 #region 6.1. METHODS FOR "VarTypeCode"

    /// <summary>
    /// Maps an OLE Automation variant type code to the managed type that a value of that code is
    /// exposed as. Codes are compared for exact equality: I4 gives Int32 and UI1 gives Byte. A code
    /// outside the listed cases, including a listed code with extra bits combined into it, falls to
    /// the default and yields Object.
    /// </summary>
    public static Type MapVarType(fendevio.lib.ole_auto.VarTypeCode vt)
    {
        switch (vt)
        {
            case fendevio.lib.ole_auto.VarTypeCode.BSTR:   return TypeOf__System_String;
            case fendevio.lib.ole_auto.VarTypeCode.I1:   return TypeOf__System_SByte;
            case fendevio.lib.ole_auto.VarTypeCode.I2:   return TypeOf__System_Int16;
            case fendevio.lib.ole_auto.VarTypeCode.I4:   return TypeOf__System_Int32;
            case fendevio.lib.ole_auto.VarTypeCode.I8:   return TypeOf__System_Int64;
            case fendevio.lib.ole_auto.VarTypeCode.UI1:   return TypeOf__System_Byte;
            case fendevio.lib.ole_auto.VarTypeCode.UI2:   return TypeOf__System_UInt16;
            case fendevio.lib.ole_auto.VarTypeCode.UI4:   return TypeOf__System_UInt32;
            case fendevio.lib.ole_auto.VarTypeCode.UI8:   return TypeOf__System_UInt64;
            case fendevio.lib.ole_auto.VarTypeCode.R4:   return TypeOf__System_Single;
            case fendevio.lib.ole_auto.VarTypeCode.R8:   return TypeOf__System_Double;
            case fendevio.lib.ole_auto.VarTypeCode.DECIMAL:   return TypeOf__System_Decimal;
            case fendevio.lib.ole_auto.VarTypeCode.BOOL:   return TypeOf__System_Boolean;

            // Interface pointers and nested variants have no fixed managed type, so they map to
            // Object, the same as unlisted codes.
            case fendevio.lib.ole_auto.VarTypeCode.IDISPATCH:
            case fendevio.lib.ole_auto.VarTypeCode.VARIANT:
            case fendevio.lib.ole_auto.VarTypeCode.IUNKNOWN:
                                                  return TypeOf__System_Object;

            // NULL maps to DBNull rather than Object, which lets callers tell an explicit null
            // apart from an unknown type.
            case fendevio.lib.ole_auto.VarTypeCode.NULL:   return TypeOf__System_DBNull;
            // Unlisted codes never throw; Object is the catch-all result.
            default:                                    return TypeOf__System_Object;
        }//switch
    }

    #endregion
}

//----------------------------------------------------------------------------
}//namespace
