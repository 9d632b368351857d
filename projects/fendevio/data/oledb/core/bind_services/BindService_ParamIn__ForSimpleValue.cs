/*
 * A common base for the fixed-size input services. It adds a debug-only check hook.
 */
using System.Diagnostics;
using tagDBBINDING = fendevio.lib.oledb.DBStructProps.tagDBBINDING;

namespace fendevio.data.oledb.core.bind_services
{
    internal abstract class BindService_ParamIn__ForSimpleValue : BindService_ParamIn
    {
        //===============================================
        //[CE]
        //===============================================
        [Conditional("DEBUG")]
        protected static void Debug__CheckInSimpleValue<T>(Core_ParameterData ParameterData)
        { }

        /// <summary>
        /// Protected so that only derived services, each exposing its own singleton, can construct
        /// it.
        /// </summary>
        protected BindService_ParamIn__ForSimpleValue() { }
    }
}
