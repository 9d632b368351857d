using System;
using System.Globalization;
using System.Text;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.structure;

namespace fendevio.lib.ole_auto
{
    /// <summary>
    /// Base of the error records built from an OLE Automation error object (IErrorInfo). The
    /// texts come from GetErrorStateData, which the derived class loads for a culture.
    /// </summary>
    [Serializable]
    public abstract class OleAutoErrorRecord_Base : IErrorRecord
    {
        /// <summary>
        /// The parts of an error object, as read for one culture. common_error is a failure code
        /// when the error object itself could not be had; then all parts are empty.
        /// </summary>
        [Serializable]
        public class tag_ErrorStateData
        {
            protected tag_ErrorStateData(string culture_name)
            {
                m_culture_name = culture_name ?? string.Empty;
            }

            public string culture_name { get { return m_culture_name; } }

            public HResultCode common_error { get { return m_common_error; } }

            public Guid guid { get { return m_guid; } }

            public string source { get { return m_source; } }

            public string description { get { return m_description; } }

            public string help_file { get { return m_help_file; } }

            public int? help_context { get { return m_help_context; } }

            /// <summary>
            /// Resolves culture_id (see OleAutoErrorRecord_Base.Helper__GetCultureInfo) and tells
            /// whether the data was read for that culture.
            /// </summary>
            public bool equal_culture(object culture_id, out CultureInfo culture_info)
            {
                culture_info = Helper__GetCultureInfo(culture_id);

                return string.Equals(culture_info.Name, m_culture_name, StringComparison.OrdinalIgnoreCase);
            }

            protected string m_culture_name;
            protected HResultCode m_common_error;
            protected Guid m_guid;
            protected bool m_guid_loaded;
            protected string m_source;
            protected string m_description;
            protected string m_help_file;
            protected int? m_help_context;
        }

        /// <summary>
        /// The data while it is being read: Load fills the parts that are still missing, so a
        /// second Load (for example with another culture) only completes them.
        /// </summary>
        [Serializable]
        public sealed class tag_ErrorStateDataRW : tag_ErrorStateData
        {
            public tag_ErrorStateDataRW(string culture_name)
                : base(culture_name)
            {
            }

            public new HResultCode common_error
            {
                get { return m_common_error; }
                set { m_common_error = value; }
            }

            /// <summary>
            /// Source and a non-empty description are there.
            /// </summary>
            public bool is_completed()
            {
                return m_common_error.succeeded() && m_source != null && !string.IsNullOrEmpty(m_description);
            }

            public void Load(IComApiProvider comApiProvider, IErrorInfo errorInfo)
            {
                if (comApiProvider == null)
                {
                    com.throw_sys_error.argument_is_null(com_err_src_id.ole_auto__OleAutoErrorRecord_Base__ErrorStateData, "Load", "comApiProvider");
                }
                if (errorInfo == null)
                {
                    com.throw_sys_error.argument_is_null(com_err_src_id.ole_auto__OleAutoErrorRecord_Base__ErrorStateData, "Load", "errorInfo");
                }

                using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
                {
                    if (!m_guid_loaded)
                    {
                        Guid x;
                        if (errorInfo.GetGUID(call_ctx, out x).succeeded())
                        {
                            m_guid = x;
                            m_guid_loaded = true;
                        }
                    }

                    if (m_source == null)
                    {
                        string x;
                        if (errorInfo.GetSource(call_ctx, out x).succeeded())
                            m_source = x;
                    }

                    if (string.IsNullOrEmpty(m_description))
                    {
                        string x;
                        if (errorInfo.GetDescription(call_ctx, out x).succeeded())
                            m_description = x;
                    }

                    if (m_help_file == null)
                    {
                        string x;
                        if (errorInfo.GetHelpFile(call_ctx, out x).succeeded())
                            m_help_file = x;
                    }

                    if (!m_help_context.HasValue)
                    {
                        uint x;
                        if (errorInfo.GetHelpContext(call_ctx, out x).succeeded())
                            m_help_context = unchecked((int)x);
                    }
                }
            }
        }

        /// <summary>
        /// culture_id is null (the current UI culture), an LCID, a culture name or a CultureInfo.
        /// </summary>
        public static CultureInfo Helper__GetCultureInfo(object culture_id)
        {
            return fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID(culture_id);
        }

        protected abstract tag_ErrorStateData GetErrorStateData(object culture_id);

        // IErrorRecord -------------------------------------------------------------------

        public string GetSystemID()
        {
            return err_system_id.err_system_id__com;
        }

        public string GetSubSystemID()
        {
            return err_subsystem_id.err_subsystem_id__unk;
        }

        public abstract int GetErrorCode();

        public string GetSource(object culture_id)
        {
            return GetErrorStateData(culture_id).source;
        }

        public string GetDescription(object culture_id)
        {
            return GetErrorStateData(culture_id).description;
        }

        public abstract string GetMessage(object culture_id);

        public string GetHelpFile(object culture_id)
        {
            return GetErrorStateData(culture_id).help_file;
        }

        public int? GetHelpContextID(object culture_id)
        {
            return GetErrorStateData(culture_id).help_context;
        }
    }

    /// <summary>
    /// Error record of a COM call that left an OLE Automation error object. The texts are read
    /// once, when the record is created.
    /// </summary>
    [Serializable]
    public sealed class OleAutoErrorRecord : OleAutoErrorRecord_Base
    {
        private OleAutoErrorRecord(HResultCode err_code, tag_ErrorStateData data)
        {
            m_err_code = err_code;
            m_data = data;
        }

        /// <summary>
        /// null when the object does not support IErrorInfo.
        /// </summary>
        public static OleAutoErrorRecord TryCreate(IComApiProvider comApiProvider, HResultCode err_code, t_com_ptr spUnkErrorInfo)
        {
            if (spUnkErrorInfo == null || spUnkErrorInfo.IsInvalid)
                return null;

            HResultCode hr;
            using (IErrorInfo spErrorInfo = IErrorInfo.FromComponent(spUnkErrorInfo, out hr))
            {
                if (hr.failed() || spErrorInfo == null || spErrorInfo.IsInvalid)
                    return null;

                tag_ErrorStateDataRW data = new tag_ErrorStateDataRW(CultureInfo.CurrentUICulture.Name);
                data.Load(comApiProvider, spErrorInfo);

                return new OleAutoErrorRecord(err_code, data);
            }
        }

        public HResultCode ErrorCode
        {
            get { return m_err_code; }
        }

        public override int GetErrorCode()
        {
            return (int)m_err_code;
        }

        /// <summary>
        /// The description, an empty line, then the line with the code.
        /// </summary>
        public override string GetMessage(object culture_id)
        {
            CultureInfo ci = Helper__GetCultureInfo(culture_id);
            StringBuilder the_result = new StringBuilder(GetDescription(ci));

            StringUtils.TotalTrimr(the_result);
            the_result.Append(Environment.NewLine);
            the_result.Append(Environment.NewLine);
            the_result.Append(com.Internal_ErrResourceUtils.FormatMessage(ci, com_err_msg_id.com_code_error_1, m_err_code));

            return the_result.ToString();
        }

        protected override tag_ErrorStateData GetErrorStateData(object culture_id)
        {
            return m_data;
        }

        private readonly HResultCode m_err_code;
        private readonly tag_ErrorStateData m_data;
    }
}
