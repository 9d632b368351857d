/*
 * Provides a pass-through converter for an object array value. The shared instance sits in a
 * one-element to_array table, and its to_Array method returns the stored value unchanged with
 * success.
 */
using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues {
  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Array_Object_to_Array
    : Core_DBValueCvt_to_Array
    , Core_DBValueCvt
  {
    public static readonly Core_DBValueCvt_Array_Object_to_Array Instance =
      new Core_DBValueCvt_Array_Object_to_Array();

    private Core_DBValueCvt_Array_Object_to_Array()
    {
    }

    /// <summary>
    /// Yields srcValue.GetValue() directly, so a null or DBNull source passes through as whatever
    /// GetValue returns; the result is always S_OK and ctx is ignored.
    /// </summary>
    public HResultCode to_Array( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out object resultValue )
    {
      resultValue = srcValue.GetValue();
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal static class Core_DBValueCvt_Array_Object
  {
    public static readonly Core_DBValueCvt[] to_array =
      new Core_DBValueCvt[] {
        Core_DBValueCvt_Array_Object_to_Array.Instance,
        };
  }

  ////////////////////////////////////////////////////////////////////////
}
