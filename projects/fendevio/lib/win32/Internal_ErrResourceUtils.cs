using fendevio.lib.resources;
using System.Globalization;
using System.Reflection;
using System;

using fendevio.lib.structure;

namespace fendevio.lib.win32 {
  /// <summary>
  /// Класс, реализующий операции получения информации из ресурсов
  /// </summary>
  internal static class Internal_ErrResourceUtils {
    /// <summary>
    /// Метод получения имени источника ошибки
    /// </summary>
    public static string GetSourceName( CultureInfo culture_info, win32_err_src_id src_id ) {
      // Source names take no arguments, hence null.
      return sm_Src.BuildMessage( culture_info, src_id, null );
    } // public static string GetSourceName( CultureInfo culture_info, win32_err_src_id src_id )


    /// <summary>
    /// Метод получения строки-сообщения
    /// </summary>
    public static string BuildMessage( CultureInfo culture_info, win32_err_msg_id msg_id, System.Collections.Generic.IList<object> args ) {
      return sm_Msg.BuildMessage( culture_info, msg_id, args );
    }


    /// <summary>
    /// Метод получения строки-сообщения
    /// </summary>
    public static string FormatMessage( CultureInfo culture_info, win32_err_msg_id msg_id, params object[] args ) {
      // The params array satisfies IList<object>, so this shares BuildMessage's path.
      return sm_Msg.BuildMessage( culture_info, msg_id, args );
    }


    /// <summary>
    /// Метод получения загрузчика ресурсов для источников ошибок
    /// </summary>
    public static StrResourceLoader<win32_err_src_id> GetLoader_for_sources() {
      return sm_Src.GetLoader();
    } // public static StrResourceLoader<win32_err_src_id> GetLoader_for_sources()


    /// <summary>
    /// Метод получения загрузчика ресурсов для сообщений ошибок
    /// </summary>
    public static StrResourceLoader<win32_err_msg_id> GetLoader_for_messages() {
      return sm_Msg.GetLoader();
    } // public static StrResourceLoader<win32_err_msg_id> GetLoader_for_messages()


    /***
     * Общий код для инициализаторов 
     */
    private static readonly MsgResourceBuilder<win32_err_src_id> sm_Src = new MsgResourceBuilder<win32_err_src_id>(
      Assembly.GetExecutingAssembly(),
      "fendevio.lib.resources.win32.error_sources",
      Helper__MsgParamPusher
    );

    private static readonly MsgResourceBuilder<win32_err_msg_id> sm_Msg = new MsgResourceBuilder<win32_err_msg_id>(
      Assembly.GetExecutingAssembly(),
      "fendevio.lib.resources.win32.error_messages",
      Helper__MsgParamPusher
    );

    /// <summary>
    /// Converts each message argument to text: null becomes "#NULL", and a source id becomes its
    /// localized name. A SystemErrorCode becomes its name or hex form, and anything else goes
    /// through PushObject.
    /// </summary>
    private static void Helper__MsgParamPusher( StringFormatter fmsg, CultureInfo ci, object param ) {
      if ( param == null ) {
        fmsg.Push( "#NULL" );
        return;
      }


      Type param_type = param.GetType();

      // Exact type match on the boxed value, so a plain integer with the same value is not treated
      // as a source id.
      if ( param_type.Equals( typeof( win32_err_src_id ) ) ) {
        fmsg.Push( sm_Src.FormatMessage( ci, (win32_err_src_id)param ) );
        return;
      }

      // Shows a SystemErrorCode by name rather than by number.
      if ( param_type.Equals( TypeCache.TypeOf__Win32Lib_SystemErrorCode ) ) {
        fmsg.Push( SystemErrorUtils.ToHumanName( (SystemErrorCode)param ) );
        return;
      }

      fmsg.PushObject( param );

      return;
    } // private static void Helper__MsgParamPusher( StringFormatter fmsg, CultureInfo ci, object param )
  } //  internal static class Internal_ErrResourceUtils
} //namespace fendevio.lib.win32
