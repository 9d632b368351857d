/*
 * Builds a serializable error record from an HRESULT, an optional source id, a message id and a
 * growing list of message arguments, and turns them into localized texts only when they are asked
 * for. A caller creates a record with one of the public constructors, then chains push calls; each
 * appends one argument through push_object and returns the same instance. The IErrorRecord methods
 * resolve a CultureInfo from the opaque culture id and pass the ids and arguments to
 * ErrResourceUtils. GetObjectData and the private constructor write and read the same four named
 * values, so the two must stay in step. PackDescrToTextObject wraps the record so that its
 * description can itself be pushed as an argument of another record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;

using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core
{
    /// <summary>
    /// Error record of this assembly: an HRESULT, a source id, a message id and the message
    /// arguments in push order. The texts come from the ErrSourceID/ErrMessageID resources
    /// (ErrResourceUtils); each push fills the next %N of the message.
    /// </summary>
    [Serializable]
    internal sealed class Core_ExceptionRecord : IErrorRecord, ISerializable
    {
        /// <summary>
        /// Returned by GetSystemID, the same for every record.
        /// </summary>
        private const string c_system_id = "fendevio.data.oledb";

        /// <summary>
        /// Keys of the four fields in the SerializationInfo; GetObjectData writes under them and
        /// the private constructor reads under them, so renaming one on one side only breaks
        /// reading.
        /// </summary>
        private const string c_prop_name__m_err_code = "Core_ExceptionRecord.m_err_code";
        private const string c_prop_name__m_src_id   = "Core_ExceptionRecord.m_src_id";
        private const string c_prop_name__m_msg_id   = "Core_ExceptionRecord.m_msg_id";
        private const string c_prop_name__m_args     = "Core_ExceptionRecord.m_args";

        private readonly HResultCode m_err_code;
        /// <summary>
        /// Nullable: null means the record has no source, and GetSource then returns null.
        /// </summary>
        private readonly ErrSourceID? m_src_id;
        private readonly ErrMessageID m_msg_id;
        /// <summary>
        /// Not readonly because push_object creates it on the first push; while nothing is pushed
        /// it stays null and is passed to BuildMessage as null.
        /// </summary>
        private List<object> m_args;

        #region ctors
        /// <summary>
        /// A record without a source; GetSource returns null and the owner names the source.
        /// </summary>
        public Core_ExceptionRecord(HResultCode err_code, ErrMessageID msg_id)
        {
            // The arguments list stays null until the first push.
            m_err_code = err_code;
            m_src_id = null;
            m_msg_id = msg_id;
        }

        public Core_ExceptionRecord(HResultCode err_code, ErrSourceID src_id, ErrMessageID msg_id)
        {
            m_err_code = err_code;
            m_src_id = src_id;
            m_msg_id = msg_id;
        }

        /// <summary>
        /// Deserializing constructor of the ISerializable pattern; it reads each value under the
        /// key GetObjectData wrote it with.
        /// </summary>
        private Core_ExceptionRecord(SerializationInfo si, StreamingContext sc)
        {
            SerializationUtils.ReadValue(si, c_prop_name__m_err_code, out m_err_code);
            SerializationUtils.ReadValue(si, c_prop_name__m_src_id, out m_src_id);
            SerializationUtils.ReadValue(si, c_prop_name__m_msg_id, out m_msg_id);
            SerializationUtils.ReadValue(si, c_prop_name__m_args, out m_args);
        }
        #endregion

        /// <summary>
        /// Typed form of the code; GetErrorCode returns the same value cast to int.
        /// </summary>
        public HResultCode ErrorCode
        {
            get { return m_err_code; }
        }

        #region push
        /// <summary>
        /// Every typed overload funnels into push_object, so each call takes exactly one argument
        /// slot, in call order, and returns this for chaining: new Core_ExceptionRecord(code,
        /// msg).push("t").push(5) fills the first argument with "t" and the second with 5.
        /// </summary>
        public Core_ExceptionRecord push(byte value) { return push_object(value); }
        public Core_ExceptionRecord push(ushort value) { return push_object(value); }
        public Core_ExceptionRecord push(uint value) { return push_object(value); }
        public Core_ExceptionRecord push(ulong value) { return push_object(value); }
        public Core_ExceptionRecord push(nuint value) { return push_object(value); }
        public Core_ExceptionRecord push(sbyte value) { return push_object(value); }
        public Core_ExceptionRecord push(short value) { return push_object(value); }
        public Core_ExceptionRecord push(int value) { return push_object(value); }
        public Core_ExceptionRecord push(long value) { return push_object(value); }
        public Core_ExceptionRecord push(nint value) { return push_object(value); }
        public Core_ExceptionRecord push(float value) { return push_object(value); }
        public Core_ExceptionRecord push(double value) { return push_object(value); }
        public Core_ExceptionRecord push(bool value) { return push_object(value); }
        public Core_ExceptionRecord push(string value) { return push_object(value); }
        public Core_ExceptionRecord push(Type value) { return push_object(value); }
        public Core_ExceptionRecord push(ErrSourceID value) { return push_object(value); }
        public Core_ExceptionRecord push(ErrMessageID value) { return push_object(value); }
        public Core_ExceptionRecord push(Guid value) { return push_object(value); }
        public Core_ExceptionRecord push(HResultCode value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBPROPVAL__CONNECTIONSTATUS value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBPROPSTATUS value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBPROPOPTIONS value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBPROPFLAGS value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBSTATUS value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBBINDSTATUS value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBPARAMIO value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBPARAMFLAGS value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBCOLUMNFLAGS value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBTypeCode value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.oledb.DBLITERAL value) { return push_object(value); }
        public Core_ExceptionRecord push(System.Data.IsolationLevel value) { return push_object(value); }
        public Core_ExceptionRecord push(System.Data.ParameterDirection value) { return push_object(value); }
        public Core_ExceptionRecord push(System.Data.DbType value) { return push_object(value); }
        public Core_ExceptionRecord push(System.Data.CommandBehavior value) { return push_object(value); }
        public Core_ExceptionRecord push(System.Data.CommandType value) { return push_object(value); }
        public Core_ExceptionRecord push(System.Data.DataRowVersion value) { return push_object(value); }
        public Core_ExceptionRecord push(System.Data.UpdateRowSource value) { return push_object(value); }
        public Core_ExceptionRecord push(OleDbType value) { return push_object(value); }
        public Core_ExceptionRecord push(fendevio.lib.ole_auto.VarTypeCode value) { return push_object(value); }
        /// <summary>
        /// Accepts text objects such as the one PackDescrToTextObject returns, so one record's text
        /// can be embedded in another record's message.
        /// </summary>
        public Core_ExceptionRecord push(IErrorText value) { return push_object(value); }

        /// <summary>
        /// Pushes two arguments, guid then id.
        /// </summary>
        public Core_ExceptionRecord push2(fendevio.lib.oledb.TDBPropertyID value)
        {
            // Two slots are used, guid first and id second, so a message using this must expect
            // them in that order.
            push(value.guid);
            push(value.id);
            return this;
        }

        /// <summary>
        /// Pushes the value, or the text of msg_id_if_null when the value is null.
        /// </summary>
        public Core_ExceptionRecord push_iif(Structure_ValueWithNull<string> value, ErrMessageID msg_id_if_null)
        {
            // In the null case the ErrMessageID itself is pushed, not a string; either way one
            // slot is used, so the positions of later arguments do not shift.
            if (value.IsNull)
                return push(msg_id_if_null);

            return push(value.Value);
        }

        /// <summary>
        /// Public so values without a typed overload can still be pushed.
        /// </summary>
        public Core_ExceptionRecord push_object(object value)
        {
            if (m_args == null)
                m_args = new List<object>();

            m_args.Add(value);
            return this;
        }
        #endregion

        /// <summary>
        /// The description of this record as an argument for the message of another record.
        /// </summary>
        public IErrorText PackDescrToTextObject()
        {
            // The wrapper keeps a reference to this record rather than a built string, so the
            // description is built when GetText is called, in that call's culture, and includes
            // arguments pushed after packing.
            return new tag_DescrText(this);
        }

        #region IErrorRecord
        public string GetSystemID()
        {
            return c_system_id;
        }

        public string GetSubSystemID()
        {
            // The same value for every record.
            return err_subsystem_id.err_subsystem_id__unk;
        }

        public int GetErrorCode()
        {
            return (int)m_err_code;
        }

        public string GetSource(object culture_id)
        {
            // Records from the two-argument constructor have no source id.
            if (!m_src_id.HasValue)
                return null;

            return ErrResourceUtils.GetSourceName(fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID(culture_id), m_src_id.Value);
        }

        public string GetDescription(object culture_id)
        {
            // The arguments go to BuildMessage in push order, which is what lets the nth push fill
            // the nth placeholder.
            return ErrResourceUtils.BuildMessage(fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID(culture_id), m_msg_id, m_args);
        }

        /// <summary>
        /// The description, an empty line, then the line with the code.
        /// </summary>
        public string GetMessage(object culture_id)
        {
            // The culture is resolved once, so the description and the code line are built in the
            // same culture.
            CultureInfo ci = fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID(culture_id);

            // The already resolved CultureInfo is passed as the culture id of GetDescription.
            StringBuilder sb = new StringBuilder(GetDescription(ci));

            sb.TotalTrimr();

            // Two line breaks put an empty line between the description and the code line.
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            // The record's HRESULT is the single argument of this message.
            sb.Append(ErrResourceUtils.FormatMessage(ci, ErrMessageID.com_err__com_code_error_1, m_err_code));

            return sb.ToString();
        }

        /// <summary>
        /// No help file or help context is given for these records.
        /// </summary>
        public string GetHelpFile(object culture_id)
        {
            return null;
        }

        public int? GetHelpContextID(object culture_id)
        {
            return null;
        }
        #endregion

        #region ISerializable
        /// <summary>
        /// Writes the same four values under the same keys the private constructor reads back.
        /// </summary>
        public void GetObjectData(SerializationInfo si, StreamingContext sc)
        {
            SerializationUtils.WriteValue(si, c_prop_name__m_err_code, m_err_code);
            SerializationUtils.WriteValue(si, c_prop_name__m_src_id, m_src_id);
            SerializationUtils.WriteValue(si, c_prop_name__m_msg_id, m_msg_id);
            SerializationUtils.WriteValue(si, c_prop_name__m_args, m_args);
        }
        #endregion

        /// <summary>
        /// Serializable because it holds the record and can itself sit in another record's argument
        /// list, which is serialized with that record.
        /// </summary>
        [Serializable]
        private sealed class tag_DescrText : IErrorText
        {
            public tag_DescrText(Core_ExceptionRecord record)
            {
                m_record = record;
            }

            public string GetText(object culture_id)
            {
                // Delegates on every call, so the caller of GetText chooses the culture.
                return m_record.GetDescription(culture_id);
            }

            private readonly Core_ExceptionRecord m_record;
        }
    }
}
