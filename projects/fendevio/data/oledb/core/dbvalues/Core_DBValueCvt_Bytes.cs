/*
 * Converts a byte-array database value to a Guid, to a byte array, or to the array form. The
 * to_simple table is indexed by target type code and fills only the Guid and bytes slots, while
 * to_array holds the array converter. Each converter is a stateless singleton, and a NULL source
 * is handled before the source is cast to the byte-array value class.
 */
using System;
using System.Text;
using fendevio.lib.com;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues {
  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Bytes_to_Guid
    : Core_DBValueCvt_to_Guid
    , Core_DBValueCvt
  {
    public static readonly Core_DBValueCvt_Bytes_to_Guid Instance =
      new Core_DBValueCvt_Bytes_to_Guid();

    private Core_DBValueCvt_Bytes_to_Guid()
    {
    }

    /// <summary>
    /// Sets resultValue to null at the start so that every return path, including both failure
    /// paths, leaves it assigned. NULL gives null with S_OK. A missing array or one whose length
    /// differs from DBStructProps.GUID.SizeOf returns DB_E_CANTCONVERTVALUE. Only an array of the
    /// matching length reaches the Guid constructor.
    /// </summary>
    public HResultCode to_Guid( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out Guid? resultValue )
    {
      resultValue = null;

      if ( srcValue.IsDBNull() ) {
        return HResultCode.S_OK;
      }

      byte[] srcValueValue = ( ( Core_DBValue__Bytes ) srcValue ).GetBytes();

      if ( srcValueValue == null ) {
        // DB_E_CANTCONVERTVALUE
        return HResultCode.DB_E_CANTCONVERTVALUE;
      }

      if ( srcValueValue.Length != DBStructProps.GUID.SizeOf ) {
        // DB_E_CANTCONVERTVALUE
        return HResultCode.DB_E_CANTCONVERTVALUE;
      }

      resultValue = new Guid( srcValueValue );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Bytes_to_Bytes
    : Core_DBValueCvt_to_Bytes
    , Core_DBValueCvt
  {
    public static readonly Core_DBValueCvt_Bytes_to_Bytes Instance =
      new Core_DBValueCvt_Bytes_to_Bytes();

    private Core_DBValueCvt_Bytes_to_Bytes()
    {
    }

    /// <summary>
    /// Because the result is typed as object, NULL is reported as DBNull.Value rather than null.
    /// Otherwise the array from GetBytes is returned as is, with S_OK.
    /// </summary>
    public HResultCode to_Bytes( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out object resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = DBNull.Value;
        return HResultCode.S_OK;
      }

      resultValue = ( ( Core_DBValue__Bytes ) srcValue ).GetBytes();
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Bytes_to_Array
    : Core_DBValueCvt_to_Array
    , Core_DBValueCvt
  {
    public static readonly Core_DBValueCvt_Bytes_to_Array Instance =
      new Core_DBValueCvt_Bytes_to_Array();

    private Core_DBValueCvt_Bytes_to_Array()
    {
    }

    /// <summary>
    /// Behaves the same as the bytes conversion: NULL becomes DBNull.Value, and any other source
    /// returns the GetBytes array with S_OK.
    /// </summary>
    public HResultCode to_Array( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out object resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = DBNull.Value;
        return HResultCode.S_OK;
      }

      resultValue = ( ( Core_DBValue__Bytes ) srcValue ).GetBytes();
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal static class Core_DBValueCvt_Bytes
  {
    /// <summary>
    /// Only slot 0x12 (Guid) and slot 0x1a (bytes) hold converters; every other code is unsupported
    /// for this source type.
    /// </summary>
    public static readonly Core_DBValueCvt[] to_simple =
      new Core_DBValueCvt[] {
        /* 0000 */ null,
        /* 0001 */ null,
        /* 0002 */ null,
        /* 0003 */ null,
        /* 0004 */ null,
        /* 0005 */ null,
        /* 0006 */ null,
        /* 0007 */ null,
        /* 0008 */ null,
        /* 0009 */ null,
        /* 000a */ null,
        /* 000b */ null,
        /* 000c */ null,
        /* 000d */ null,
        /* 000e */ null,
        /* 000f */ null,
        /* 0010 */ null,
        /* 0011 */ null,
        /* 0012 - Guid */ Core_DBValueCvt_Bytes_to_Guid.Instance,
        /* 0013 */ null,
        /* 0014 */ null,
        /* 0015 */ null,
        /* 0016 */ null,
        /* 0017 */ null,
        /* 0018 */ null,
        /* 0019 */ null,
        /* 001a - bytes */ Core_DBValueCvt_Bytes_to_Bytes.Instance,
      };

    public static readonly Core_DBValueCvt[] to_array =
      new Core_DBValueCvt[] {
        Core_DBValueCvt_Bytes_to_Array.Instance,
        };
  }

  ////////////////////////////////////////////////////////////////////////
}
