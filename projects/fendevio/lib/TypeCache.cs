/*
 * Caches System.Type objects for common .NET types and for the library's own types in static
 * readonly fields. Each field is set once by the static initializer when the class is first used
 * and is never reassigned, so every caller reads the same Type instance. Comparing a value's type
 * to one of these fields with == checks for that exact type, not for derived types.
 */
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;
using fendevio.lib.win32;
using System;
using System.IO;
using System.Text;

namespace fendevio.lib
{
	public static class TypeCache
	{
    #region Predefined types
    /// <summary>
    /// Base of every type, but an exact check against it matches only plain object instances, not
    /// boxed values or strings.
    /// </summary>
    public static readonly Type TypeOf__System_Object = typeof(object);

    /// <summary>
    /// Signed integer types from 8 to 64 bits, then IntPtr, whose width follows the process: 4
    /// bytes in a 32-bit process and 8 in a 64-bit one.
    /// </summary>
    public static readonly Type TypeOf__System_SByte = typeof(sbyte);
    public static readonly Type TypeOf__System_Int16 = typeof(Int16);
    public static readonly Type TypeOf__System_Int32 = typeof(Int32);
    public static readonly Type TypeOf__System_Int64 = typeof(Int64);
    public static readonly Type TypeOf__System_IntPtr = typeof(IntPtr);

    /// <summary>
    /// Unsigned counterparts of the group above, in the same order.
    /// </summary>
    public static readonly Type TypeOf__System_Byte = typeof(byte);
    public static readonly Type TypeOf__System_UInt16 = typeof(UInt16);
    public static readonly Type TypeOf__System_UInt32 = typeof(UInt32);
    public static readonly Type TypeOf__System_UInt64 = typeof(UInt64);
    public static readonly Type TypeOf__System_UIntPtr = typeof(UIntPtr);

    /// <summary>
    /// Decimal is listed with the binary floating types but is a base-10 type of 16 bytes.
    /// </summary>
    public static readonly Type TypeOf__System_Single = typeof(Single);
    public static readonly Type TypeOf__System_Double = typeof(Double);
    public static readonly Type TypeOf__System_Decimal = typeof(Decimal);

    public static readonly Type TypeOf__System_Boolean = typeof(Boolean);
    public static readonly Type TypeOf__System_Char = typeof(Char);
    public static readonly Type TypeOf__System_String = typeof(String);

    public static readonly Type TypeOf__System_Guid = typeof(Guid);
    public static readonly Type TypeOf__System_DateTime = typeof(DateTime);
    public static readonly Type TypeOf__System_TimeSpan = typeof(TimeSpan);
    public static readonly Type TypeOf__System_DateTimeOffset = typeof(DateTimeOffset);

    /// <summary>
    /// System.Array is the abstract base of all arrays, so a byte[] value's type equals
    /// TypeOf__System_Array_Byte but not TypeOf__System_Array; the broader test needs
    /// IsAssignableFrom.
    /// </summary>
    public static readonly Type TypeOf__System_Array = typeof(System.Array);
    public static readonly Type TypeOf__System_Array_Object = typeof(object[]);
    public static readonly Type TypeOf__System_Array_Byte = typeof(byte[]);
    public static readonly Type TypeOf__System_Array_Char = typeof(char[]);
    public static readonly Type TypeOf__System_Array_String = typeof(string[]);

    public static readonly Type TypeOf__System_Type = typeof(System.Type);
    /// <summary>
    /// DBNull is the type of DBNull.Value, the marker for a database null, which is distinct from a
    /// C# null reference.
    /// </summary>
    public static readonly Type TypeOf__System_DBNull = typeof(DBNull);
    public static readonly Type TypeOf__System_Text_StringBuilder = typeof(StringBuilder);
    public static readonly Type TypeOf__SystemIO_TextReader = typeof(TextReader);
    public static readonly Type TypeOf__SystemIO_Stream = typeof(Stream);
    #endregion

    #region fendevio.lib specific types
    /// <summary>
    /// The types below come from the library's win32, com, ole_auto, oledb and structure namespaces
    /// imported at the top.
    /// </summary>
    public static readonly Type TypeOf__Win32Lib_SystemErrorCode = typeof(SystemErrorCode);
    public static readonly Type TypeOf__ComLib_HResultCode = typeof(HResultCode);
    public static readonly Type TypeOf__OleAutoLib_VarTypeCode = typeof(VarTypeCode);
    public static readonly Type TypeOf__OleDbLib__DBKINDENUM = typeof(DBKINDENUM);
    public static readonly Type TypeOf__OleDbLib__DBPROPVAL__CONNECTIONSTATUS = typeof(DBPROPVAL__CONNECTIONSTATUS);
    public static readonly Type TypeOf__OleDbLib_DBPROPSTATUS = typeof(DBPROPSTATUS);
    public static readonly Type TypeOf__OleDbLib_DBPROPOPTIONS  = typeof(DBPROPOPTIONS);
    public static readonly Type TypeOf__OleDbLib_DBPROPFLAGS = typeof(DBPROPFLAGS);
    public static readonly Type TypeOf__OleDbLib_DBSTATUS = typeof(DBSTATUS);
    public static readonly Type TypeOf__OleDbLib_DBBINDSTATUS = typeof(DBBINDSTATUS);
    public static readonly Type TypeOf__OleDbLib_DBPARAMIO = typeof(DBPARAMIO);
    public static readonly Type TypeOf__OleDbLib_DBPARAMFLAGS = typeof(DBPARAMFLAGS);
    public static readonly Type TypeOf__OleDbLib_DBCOLUMNFLAGS = typeof(DBCOLUMNFLAGS);
    public static readonly Type TypeOf__OleDbLib_DBTypeCode = typeof(DBTypeCode);
    public static readonly Type TypeOf__OleDbLib_tagDBDATE = typeof(tagDBDATE);
    public static readonly Type TypeOf__OleDbLib_tagDBTIME = typeof(tagDBTIME);
    public static readonly Type TypeOf__OleDbLib_tagDBTIME2 = typeof(tagDBTIME2);
    public static readonly Type TypeOf__OleDbLib_tagDBTIMESTAMP = typeof(tagDBTIMESTAMP);
    public static readonly Type TypeOf__OleDbLib_tagDBTIMESTAMPOFFSET = typeof(tagDBTIMESTAMPOFFSET);
    public static readonly Type TypeOf__OleDbLib_DBLITERAL = typeof(DBLITERAL);
    public static readonly Type TypeOf__StructureLib_IErrorText = typeof(IErrorText);
    #endregion
  }
}
