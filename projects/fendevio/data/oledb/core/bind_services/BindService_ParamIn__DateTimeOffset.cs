/*
 * Binds a DateTimeOffset input parameter as an OLE DB DBTIMESTAMPOFFSET structure. CreateBinding
 * declares a status-plus-value input binding sized to the whole structure. GetData writes status,
 * length and the structure at the binding's base offset in pData. A null reference is sent as
 * S_DEFAULT and DBNull as S_ISNULL, each with tagDBTIMESTAMPOFFSET.Empty and length zero. A real
 * value is sent as S_OK with the structure built by tagDBTIMESTAMPOFFSET.Create.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__DateTimeOffset : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__DateTimeOffset Instance = new BindService_ParamIn__DateTimeOffset();
        private BindService_ParamIn__DateTimeOffset() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_DBTIMESTAMPOFFSET = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIMESTAMPOFFSET.SizeOf);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_DBTIMESTAMPOFFSET = DBTypeCode.DBTIMESTAMPOFFSET;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_DBTIMESTAMPOFFSET
                ,   Type          =  c_BindTypeID_DBTIMESTAMPOFFSET
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT with an empty structure and length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.DBTIMESTAMPOFFSET(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, tagDBTIMESTAMPOFFSET.Empty);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.DBTIMESTAMPOFFSET(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, tagDBTIMESTAMPOFFSET.Empty);
                return;
            }

            //[CE.DATETIME_MAX]
            //(
            var NewValue = tagDBTIMESTAMPOFFSET.Create((DateTimeOffset) ParameterData.m_Value);
            // The preceding Create call unboxes m_Value, so a boxed DateTime (not DateTimeOffset)
            // throws InvalidCastException before pData is touched. The full structure size is
            // passed as the length of a real value.
            DBBindDataWriter.DBTIMESTAMPOFFSET(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_DBTIMESTAMPOFFSET, NewValue);
            //)
        }

        /// <summary>
        /// Empty, because the structure is written inline into pData and owns no separate memory.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
