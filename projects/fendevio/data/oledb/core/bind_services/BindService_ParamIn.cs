using System;
using System.Diagnostics;
using fendevio.lib;
using fendevio.lib.oledb;
using fendevio.lib.interop;

using System.Security;
using fendevio.lib.structure;


namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.ole_auto;
    using fendevio.lib.com;

    //
    //===========================================================================
    //
    internal abstract class BindService_ParamIn : BindService
    {
        #region -= Properties =-

        //
        //
        //
        public abstract Core_Binding CreateBinding(Core_ParameterData ParameterData);

        #endregion // Properties




        #region -= Debug =-

        #region CheckData
        //
        //
        //
        [Conditional("DEBUG")]
        protected void Debug__CheckBinding(Core_Binding Binding)
        {
            Debug.Assert(Core_Binding.Debug__IsBindingValid(Binding));
        }
        #endregion // CheckData

        #endregion // Debug



        #region -= Binding =-
        
        //
        //
        //
        public struct tagGetDataCtx
        {
            public readonly IComApiProvider ComApiProvider;


            public tagGetDataCtx(IComApiProvider comApiProvider)
            {
#if DEBUG
                if (comApiProvider == null) { throw new ArgumentNullException("comApiProvider"); }
#endif // DEBUG
                this.ComApiProvider = comApiProvider;
            }
        }
        //
        //
        //
        public abstract void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData);
        #endregion // Binding
    }
}
