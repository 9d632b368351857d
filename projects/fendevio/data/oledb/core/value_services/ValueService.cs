/*
 * Defines the abstract base that each per-type value service derives from. It holds a fixed OleDb
 * type descriptor and an input-parameter bind service, and leaves the size, precision, scale and
 * text or binary presentation lengths of a given value to subclasses. Every length comes in two
 * forms: an Int32 one, and a UIntPtr one for bind-info fields. Callers such as the array type
 * services reach a subclass through GetValueService, and they skip null or DBNull values before
 * calling in.
 */
using System;
using System.Diagnostics;
using System.Data.OleDb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    // ValueService provides value-specific information (e.g. sizes, presentations, etc).

    abstract class ValueService
    {
        private readonly DataType_OleDbTypeDescr                m_OleDbTypeDescr;
        private readonly BindService_ParamIn                    m_InParamValueBindService;

        /// <summary>
        /// Both arguments are checked only by Debug.Assert, so the checks exist in debug builds
        /// alone.
        /// </summary>
        public ValueService(    DataType_OleDbTypeDescr          OleDbTypeDescr
                          ,     BindService_ParamIn              InParamValueBindService
                           )
        {
            Debug.Assert(OleDbTypeDescr != null);
            Debug.Assert(InParamValueBindService != null);

            m_OleDbTypeDescr            = OleDbTypeDescr;
            m_InParamValueBindService   = InParamValueBindService;
        }
        // The followings are not intended to be overriden.
        public DataType_OleDbTypeDescr GetOleDbTypeDescr()
                    { return m_OleDbTypeDescr; }

        /// <summary>
        /// Returns the bind service fixed at construction; the subclass singletons never change it.
        /// </summary>
        public BindService_ParamIn GetInParamValueBindService()
                    { return m_InParamValueBindService; }

        // The followings ARE intended to be overriden.
        public abstract Int32 GetParamValueSize(Object value);
        /// <summary>
        /// Precision and scale are returned as Byte, so every override must fit its answer in 0 to
        /// 255.
        /// </summary>
        public abstract Byte GetParamValuePrecision(Object value);
        public abstract Byte GetParamValueScale(Object value);
        public abstract Int32 GetUnicodeTextPresentationLength(Object value);
        public abstract Int32 GetAnsiTextPresentationLength(Object value);
        public abstract Int32 GetBinaryPresentationLength(Object value);

        /// <summary>
        /// Each bind-info length mirrors its Int32 counterpart above, expressed as UIntPtr.
        /// </summary>
        public abstract UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value);
        public abstract UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value);
        public abstract UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value);
    }
}
