using System;

namespace fendevio.lib.win32
{
  /// <summary>
  /// Набор вспомогательных функций для работы с перечислением SystemErrorCode
  /// </summary>
  public static class SystemErrorUtils
  {
    /// <summary>
    /// Defined codes return their enum name; others return eight hex digits, e.g. 1234 gives
    /// "0x000004D2" and -1 gives "0xFFFFFFFF".
    /// </summary>
    public static string ToHumanName( SystemErrorCode err_code )
    {
      if ( Enum.IsDefined(typeof( SystemErrorCode ), err_code ) )
        return err_code.ToString();

      return
        String.Concat( "0x", ((int)err_code).ToString( "X8" ) );
    }

    //------

    public static string ToHumanName( int err_code )
    {
      if ( Enum.IsDefined(typeof( SystemErrorCode ), (uint)err_code ) )
        return ( (SystemErrorCode)err_code ).ToString();

      return
        String.Concat( "0x", err_code.ToString( "X8" ) );
    }
  } // public static class SystemErrorUtils
} // namespace fendevio.lib.win32
