#define ASSERT

using System.Diagnostics;
using fendevio.lib;


namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.ole_auto;

    //
    /// <summary>
    /// - Нативом является IDataParameter. Т.е. создавать буфера надо анлогично.
    /// - TObjectValue.
    /// </summary>
    internal abstract class BindService_ParamIn__ForArrayValue : BindService_ParamIn
    {
        #region CheckInArrayValue
        //
        // Проверить корректность отправляемых данных.
        //
        [Conditional("DEBUG")]
        protected static void Debug__CheckInArrayValue<T>(Core_ParameterData ParameterData)
        {
        }
        #endregion // CheckInArrayValue
    }
}
