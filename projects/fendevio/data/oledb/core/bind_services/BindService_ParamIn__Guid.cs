/*
 * Binds a Guid input parameter as an OLE DB GUID value. CreateBinding declares a status-plus-value
 * input binding sized to the GUID structure. GetData writes status, length and value at the
 * binding's base offset in pData. A null reference and DBNull are written with Guid.Empty and
 * length zero, as S_DEFAULT and S_ISNULL respectively. A real value is written as S_OK with its
 * full size. ReleaseData has nothing to undo.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Guid : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__Guid Instance = new BindService_ParamIn__Guid();
        private BindService_ParamIn__Guid() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_GUID = UIntPtrUtils.ToUIntPtr((int)DBStructProps.GUID.SizeOf);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_GUID = DBTypeCode.GUID;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_GUID
                ,   Type          =  c_BindTypeID_GUID
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT, with Guid.Empty written and length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.GUID(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, Guid.Empty);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.GUID(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, Guid.Empty);
                return;
            }

            //[OUT]
            //(
             DBBindDataWriter.GUID(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_GUID, (Guid)ParameterData.m_Value);
            //)
        }

        /// <summary>
        /// Empty because the GUID is copied inline into pData.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
