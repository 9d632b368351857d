/*
 * Represents an OLE DB failure as an exception that holds an ordered list of error records and a
 * second list containing only the records that are OleDbError objects, which is exposed as Errors.
 * The constructors fill both lists from an HRESULT, a COM call result, another exception or a
 * message id, and add keeps the two lists in step. add_error makes its new record the current one,
 * so the push calls that follow append message arguments to it. Message and Source are built from
 * the records and fall back to the HRESULT or an unknown-source name when there are none.
 * Serialization writes all three fields, and a check after deserialization rejects data that
 * breaks the link between the two lists.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Security.Permissions;
using fendevio.lib.com;
using fendevio.lib.structure;

namespace fendevio.data.oledb
{
    [Serializable]
    public sealed class OleDbException : DbException, IErrorRecords
    {
        /// <summary>
        /// Source id passed to every bug-check report raised while validating deserialized data.
        /// </summary>
        private const ErrSourceID c_src_id = ErrSourceID.OleDbException;
        /// <summary>
        /// Keys under which GetObjectData writes each field and the deserializing constructor reads
        /// it back; both sides must use the same strings.
        /// </summary>
        private const string c_prop_name__m_records      = "OleDbException.m_records";
        private const string c_prop_name__m_cur_record   = "OleDbException.m_cur_record";
        private const string c_prop_name__m_oledb_errors = "OleDbException.m_oledb_errors";
        /// <summary>
        /// Every record in the order it was added; null until the first add or a constructor fills
        /// it, and GetRecordCount treats null as zero.
        /// </summary>
        private List<IErrorRecord>  m_records;
        /// <summary>
        /// Record that push calls append to; only add_error sets it and every add clears it, so it
        /// is either null or the last item of m_records.
        /// </summary>
        private core.Core_ExceptionRecord  m_cur_record;
        /// <summary>
        /// The OleDbError items of m_records in the same relative order; set in every constructor
        /// and rejected by the deserialization check if null.
        /// </summary>
        private readonly OleDbErrorCollection  m_oledb_errors;

        /// <summary>
        /// The base message is empty because Message is overridden and built from the records.
        /// </summary>
        private OleDbException (HResultCode err_code, fendevio.lib.structure.ErrorUtils.tag_unpack_ExceptionData exc_data)
        :
        base (string.Empty, exc_data.innerException)
        {
            m_oledb_errors = new OleDbErrorCollection();

            // The unpacked list is stored as it is rather than copied, then scanned for OleDbError
            // items.
            m_records = exc_data.err_records;
            // With no unpacked records, m_records stays null and Errors stays empty.
            if (m_records != null)
            {
                int  i=0, cnt=m_records.Count;
                for ( ; i!=cnt; ++i)
                {
                    OleDbError  oledb_error = m_records[i] as OleDbError;
                    if (oledb_error != null)
                        m_oledb_errors.Add (oledb_error);
                }
            }

            HResult = (int)err_code;
        }

        /// <summary>
        /// Carries only an HRESULT with no records, so Message falls back to the formatted error
        /// code.
        /// </summary>
        internal
        OleDbException (HResultCode err_code)
        {
            m_oledb_errors = new OleDbErrorCollection();

            HResult = (int)err_code;
        }

        internal
        OleDbException (t_com_call_result call_result)
        {
            m_oledb_errors = new OleDbErrorCollection();

            HResult = (int)call_result.ResultErrorCode;

            // Each record goes through add so that OleDbError items also reach Errors; a null
            // array leaves both lists empty.
            IErrorRecord[]  err_records = ErrorUtils.GetErrorRecords (call_result);
            if (err_records != null)
            {
                int  i=0, cnt=err_records.Length;
                for ( ; i!=cnt; ++i)
                    add (err_records[i]);
            }
        }

        /// <summary>
        /// Derives the HRESULT from the inner exception and unpacks its records, then delegates to
        /// the private constructor.
        /// </summary>
        internal
        OleDbException (Exception innerException)
        :
        this (ErrorUtils.MapExceptionToHResultCode (innerException), fendevio.lib.structure.ErrorUtils.UnpackException (innerException))
        {}

        /// <summary>
        /// Copies both lists into new lists, so later adds on the copy leave the source unchanged;
        /// the current record is not carried over.
        /// </summary>
        internal
        OleDbException (OleDbException exception)
        :
        base (string.Empty, Helper__GetInnerException (exception))
        {
            // A null source yields an empty exception with E_FAIL.
            if (exception == null)
            {
                m_oledb_errors = new OleDbErrorCollection();

                HResult = (int)HResultCode.E_FAIL;
                return;
            }

            int  i;

            int  oledb_err_cnt = exception.m_oledb_errors.Count;
            m_oledb_errors = new OleDbErrorCollection (oledb_err_cnt);
            for (i=0; i!=oledb_err_cnt; ++i)
                m_oledb_errors.Add (exception.m_oledb_errors[i]);

            if (exception.m_records != null)
            {
                int  rec_cnt = exception.m_records.Count;
                m_records = new List<IErrorRecord> (rec_cnt);
                for (i=0; i!=rec_cnt; ++i)
                    m_records.Add (exception.m_records[i]);
            }

            HResult = exception.HResult;
        }

        /// <summary>
        /// Creates one record from the code and message id and makes it current, so chained push
        /// calls can supply its arguments.
        /// </summary>
        internal
        OleDbException (HResultCode err_code, ErrMessageID msg_id)
        {
            m_oledb_errors = new OleDbErrorCollection();

            HResult = (int)err_code;

            add_error (err_code, msg_id);
        }

        internal
        OleDbException (HResultCode err_code, ErrSourceID src_id, ErrMessageID msg_id)
        {
            m_oledb_errors = new OleDbErrorCollection();

            HResult = (int)err_code;

            add_error (err_code, src_id, msg_id);
        }

        // Serialization/Deserialization //

        private
        OleDbException (System.Runtime.Serialization.SerializationInfo  si,
                        System.Runtime.Serialization.StreamingContext  sc)
        :
        base (si, sc)
        {
            // Values are read without checks here; CheckDeserializedData validates them once the
            // whole object graph has been restored.
            SerializationUtils.ReadValue (si, c_prop_name__m_records,      out m_records     );
            SerializationUtils.ReadValue (si, c_prop_name__m_cur_record,   out m_cur_record  );
            SerializationUtils.ReadValue (si, c_prop_name__m_oledb_errors, out m_oledb_errors);
        }

        [System.Runtime.Serialization.OnDeserialized]
        private
        void  CheckDeserializedData (System.Runtime.Serialization.StreamingContext  sc)
        {
            // Errors must exist, and a current record may only be the last item of m_records, as
            // add_error leaves it.
            if (m_oledb_errors == null)
                ThrowBugCheck.deserialization__null_obj_ptr (c_src_id, c_prop_name__m_oledb_errors);
            if (m_cur_record != null)
            {
                if (m_records == null)
                    ThrowBugCheck.deserialization__wrong_state (c_src_id, "#001");
                if (ArrayUtils.Empty (m_records))
                    ThrowBugCheck.deserialization__wrong_state (c_src_id, "#002");
                if (ArrayUtils.Back (m_records) != m_cur_record)
                    ThrowBugCheck.deserialization__wrong_state (c_src_id, "#003");
            }

            {
                // Walks both lists together: each item of Errors must match the next OleDbError in
                // m_records, and each record skipped must not be an OleDbError. Example: records
                // [A, E1, B, E2] and errors [E1, E2] skip A, match E1, skip B and match E2, so the
                // check passes.
                int  i=0,  cntA=m_oledb_errors.Count;
                int  j=0,  cntR=m_records==null ? 0 : m_records.Count;
                while (i!=cntA  &&  j!=cntR)
                {
                    if (m_oledb_errors[i] == null)
                        ThrowBugCheck.deserialization__null_item_ptr (c_src_id, c_prop_name__m_oledb_errors, i);
                    if (m_records[j] == null)
                        ThrowBugCheck.deserialization__null_item_ptr (c_src_id, c_prop_name__m_records, j);
                    if (m_oledb_errors[i] == m_records[j])
                    {
                        ++i;
                        ++j;
                    }
                    else
                    {
                        if (m_records[j] is OleDbError)
                            ThrowBugCheck.deserialization__wrong_state (c_src_id, "#004");
                        ++j;
                    }
                }
                // Errors left unmatched after m_records runs out means Errors is not a subsequence
                // of m_records.
                if (i != cntA)
                    ThrowBugCheck.deserialization__wrong_state (c_src_id, "#005");
                // Every record after the last match must be non-null and must not be an
                // OleDbError, or Errors would be missing it.
                for (;  j!=cntR;  ++j)
                {
                    if (m_records[j] == null)
                        ThrowBugCheck.deserialization__null_item_ptr (c_src_id, c_prop_name__m_records, j);
                    if (m_records[j] is OleDbError)
                        ThrowBugCheck.deserialization__wrong_state (c_src_id, "#006");
                }
            }
        }

        /// <summary>
        /// Throws this same instance, so records gathered so far travel with it.
        /// </summary>
        internal void  raise ()
        {
            throw this;
        }

        /// <summary>
        /// Replaces the HRESULT before throwing; the records are left as they are.
        /// </summary>
        internal void  raise (HResultCode  err_code)
        {
            HResult = (int)err_code;
            throw this;
        }

        /// <summary>
        /// Returns an input unchanged when both are the same or either is null; otherwise builds a
        /// new exception with exc1's code and the records of both, leaving the inputs untouched.
        /// </summary>
        internal
        static OleDbException
        Combine (OleDbException  exc1, 
                 OleDbException  exc2)
        {
            if (exc1 == exc2)
                return exc1;
            if (exc1 == null)
                return exc2;
            if (exc2 == null)
                return exc1;

            OleDbException  combined_exception = new OleDbException (exc1.ErrorCode);
            combined_exception
                .add (exc1)
                .add (exc2);

            return combined_exception;
        }

        /// <summary>
        /// Unlike Combine, this changes exc1 in place, or points it at exc2 when exc1 is null.
        /// </summary>
        internal
        static OleDbException
        Append (ref OleDbException  exc1, 
                    OleDbException  exc2)
        {
            if (exc1 == exc2)
                return exc1;
            if (exc1 == null)
                exc1 = exc2;
            else if (exc2 != null)
                exc1.add (exc2);
            return exc1;
        }

        // IErrorRecords //

        internal OleDbException  add (IErrorRecord  err_record)
        {
            if (m_records == null)
                m_records = new List<IErrorRecord>();

            m_records.Add (err_record);

            // A plain add clears the current record, so push cannot write to a record that is no
            // longer last.
            m_cur_record = null;

            OleDbError  oledb_err = err_record as OleDbError;
            if (oledb_err != null)
            {
                // If Errors rejects the item, the record is removed again so the two lists stay
                // consistent, and the error is rethrown.
                try
                {
                    m_oledb_errors.Add (oledb_err);
                }
                catch
                {
                    ArrayUtils.PopBack (m_records);
                    throw;
                }
            }

            return this;
        }

        /// <summary>
        /// Adding an exception to itself is skipped, since that would append its own records to the
        /// same list a second time.
        /// </summary>
        internal OleDbException  add (IErrorRecords  recs)
        {
            if (recs == this)
                return this;

            // Records are copied by index in order, so each one goes through the single-record add
            // and its OleDbError check.
            int  i=0, cnt=recs.GetRecordCount();
            for ( ; i!=cnt; ++i)
                add (recs.GetRecord (i));

            return this;
        }

        internal OleDbException  add_error (HResultCode  err_code, ErrMessageID  msg_id)
        {
            core.Core_ExceptionRecord  record = new core.Core_ExceptionRecord (err_code, msg_id);
            add (record);
            // Set after add because add clears the current record.
            m_cur_record = record;
            return this;
        }

        internal OleDbException  add_error (HResultCode  err_code, ErrSourceID  src_id, ErrMessageID  msg_id)
        {
            core.Core_ExceptionRecord  record = new core.Core_ExceptionRecord (err_code, src_id, msg_id);
            add (record);
            m_cur_record = record;
            return this;
        }

        // Push //

        internal OleDbException  push (byte  value)
        {
            // Every typed push overload boxes its value and forwards to push_object, so each one
            // appends to the current record and returns this for chaining.
            return push_object (value);
        }

        internal OleDbException  push (ushort  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (uint  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (ulong  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (nuint  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (sbyte  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (short  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (int  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (long  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (nint  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (float  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (double  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (bool  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (string  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (Type  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (ErrSourceID  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (ErrMessageID  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (Guid  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (HResultCode  hr)
        {
            return push_object (hr);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBPROPVAL__CONNECTIONSTATUS  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBPROPSTATUS  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBPROPFLAGS  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBSTATUS  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBBINDSTATUS  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBPARAMIO  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBPARAMFLAGS  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBCOLUMNFLAGS  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.oledb.DBTypeCode  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (System.Data.IsolationLevel  value)
        {
            return push_object (value);
        }

        /// <summary>
        /// Pushes a property id as two arguments, the guid first and then the numeric id.
        /// </summary>
        internal OleDbException  push2 (fendevio.lib.oledb.TDBPropertyID  value)
        {
            push (value.guid);
            push (value.id);
            return this;
        }

        internal OleDbException  push (fendevio.lib.oledb.DBLITERAL  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (System.Data.ParameterDirection  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (System.Data.DbType  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (System.Data.CommandBehavior  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (System.Data.CommandType  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (System.Data.DataRowVersion  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (System.Data.UpdateRowSource  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (OleDbType  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (fendevio.lib.ole_auto.VarTypeCode  value)
        {
            return push_object (value);
        }

        internal OleDbException  push (IErrorText  value)
        {
            return push_object (value);
        }

        internal OleDbException  push_args (params object[]  args)
        {
            // A null array adds nothing; otherwise elements are pushed in order, null elements
            // included.
            if (args == null)
                return this;
            foreach (object value in args)
                push_object (value);
            return this;
        }

        /// <summary>
        /// Needs a current record, which exists only between an add_error and the next add.
        /// </summary>
        internal OleDbException  push_object (object  value)
        {
            m_cur_record.push_object (value);
            return this;
        }

        // Properties //

        public 
        OleDbErrorCollection 
        Errors
        {
            get { return m_oledb_errors; }
        }

        // interface override

        public
        override 
        string
        Message
        {
            get
            {
                // With no records, the message is the formatted text for the HRESULT.
                if (GetRecordCount() == 0)
                    return ErrResourceUtils.FormatMessage (null, ErrMessageID.com_err__com_code_error_1, ErrorCode);

                // Source names are added to each message only when the records come from more than
                // one source.
                if (fendevio.lib.structure.ErrorUtils.ErrorsFromOneSource (m_records, null))
                    return fendevio.lib.structure.ErrorUtils.BuildMessageList (m_records, null, null);
                
                return fendevio.lib.structure.ErrorUtils.BuildMessageList (
                            m_records, 
                            null, 
                            Helper__GetSourceName);
            }
        }

        public
        override  
        string 
        Source
        {
            get
            {
                // Gives one source name when all records share a source, and a fixed
                // multiple-sources name when they do not.
                if (GetRecordCount() == 0)
                    return ErrResourceUtils.GetSourceName (null, ErrSourceID.unknown_source);

                if (fendevio.lib.structure.ErrorUtils.ErrorsFromOneSource (m_records, null))
                    return Helper__GetSourceName (m_records[0], null);
                
                return ErrResourceUtils.GetSourceName (null, ErrSourceID.multiple_sources);
            }
        }

        public
        HResultCode
        ErrorCode
        {
            // Reads the HResult stored by the constructors or raise back as an HResultCode.
            get { return (HResultCode)base.ErrorCode; }
        }

        // IErrorRecords

        public 
        int 
        GetRecordCount()
        {
            if (m_records == null)
                return 0;
            return m_records.Count;
        }


        public 
        IErrorRecord 
        GetRecord (int  index)
        {
            // index must be below GetRecordCount(); there is no separate empty case.
            return m_records[index];
        }

        public
        override
        void 
        GetObjectData (System.Runtime.Serialization.SerializationInfo  si, 
                       System.Runtime.Serialization.StreamingContext  sc)
        {
            // Writes the base exception data first, then the three fields under the same keys the
            // deserializing constructor reads.
            base.GetObjectData (si, sc);

            SerializationUtils.WriteValue (si, c_prop_name__m_records,      m_records     );
            SerializationUtils.WriteValue (si, c_prop_name__m_cur_record,   m_cur_record  );
            SerializationUtils.WriteValue (si, c_prop_name__m_oledb_errors, m_oledb_errors);
        }

        // Helpers //

        private 
        static 
        Exception 
        Helper__GetInnerException (OleDbException  exception)
        {
            // Needed because the copy constructor calls the base constructor before its own null
            // check runs.
            if (exception == null)
                return null;
            return exception.InnerException;
        }

        private
        static
        string
        Helper__GetSourceName (IErrorRecord  err_record, object  culture_id)
        {
            // A null or empty source from the record falls back to the unknown-source name in the
            // culture resolved from culture_id.
            string  source = err_record.GetSource (culture_id);
            if (!string.IsNullOrEmpty(source))
                return source;

            return ErrResourceUtils.GetSourceName (
                        fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID (culture_id),
                        ErrSourceID.unknown_source);
        }
        
        /// <summary>
        /// Calls to this method are removed in builds without DEBUG, and its body does nothing.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private
        void
        Helper__Debug__CheckState()
        {}
    }
}
