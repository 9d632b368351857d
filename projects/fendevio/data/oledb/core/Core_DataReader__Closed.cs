/*
 * Implements the closed state of a data reader's core object. Every row, column and schema member
 * raises an invalid-operation error through a shared helper, so once an OleDbDataReader points at
 * this state nothing can be read from it. Only IsClosedState and ReturnRecordsAffected answer
 * normally: the first returns true, and the second hands back the count it was given. Transitions
 * are refused: SwitchToDetached reports the reader as closed, and SwitchToActive raises a bug
 * check. The class has no instance fields, so one shared object obtained through Create stands for
 * the closed state of any number of readers.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;

using fendevio.lib.oledb;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_DataReader__Closed : Core_DataReader
    {
        /// <summary>
        /// The single object handed out by Create; since it carries no per-reader data, one
        /// instance can be shared by every reader in this state.
        /// </summary>
        private static readonly Core_DataReader__Closed   sm_SingleInstance
                             = new Core_DataReader__Closed();

        /// <summary>
        /// Private so that sm_SingleInstance remains the only object of this type.
        /// </summary>
        private Core_DataReader__Closed()
        {
        }

        /// <summary>
        /// Returns the shared instance instead of allocating, so repeated calls yield the same
        /// reference.
        /// </summary>
        public static Core_DataReader Create()
        {
            return sm_SingleInstance;
        }

        /// <summary>
        /// Detaching a closed reader is refused using the closed-reader message that carries no
        /// method name; the DataReader argument is not consulted.
        /// </summary>
        public    override Core_DataReader  SwitchToDetached(OleDbDataReader DataReader)
        {
            Helper__ThrowError__ReaderWasClosed();

            // The compiler requires a return after the helper call; null is what a caller would
            // receive if the helper came back.
            return  null;
        }

        /// <summary>
        /// A closed reader offers no route back to the active state, so this raises a bug check
        /// naming this class and method, rather than the invalid-operation error used elsewhere in
        /// the class.
        /// </summary>
        public    override Core_DataReader  SwitchToActive(OleDbDataReader DataReader, Core_DataReader CoreDataReader)
        {
            ThrowBugCheck.unexpected_call__method_not_implemented(ErrSourceID.Core_DataReader__Closed,
                                                                  nameof(Core_DataReader__Closed.SwitchToActive));

            return  null;
        }

        /// <summary>
        /// Answers true without raising anything, unlike almost every other member of this state.
        /// </summary>
        public    override bool  IsClosedState()
        {
            return  true;
        }


        /// <summary>
        /// The Depth argument is ignored; asking for depth is an error here, reported under the
        /// getter name get_Depth.
        /// </summary>
        public    override int  ReturnDepth(int Depth)
        {
            Helper__ThrowError__ReaderWasClosed("get_Depth");

            return  0;
        }

        /// <summary>
        /// Unlike depth, the records-affected count stays readable after closing: the caller's
        /// value is returned unchanged, so 5 in gives 5 out.
        /// </summary>
        public    override int  ReturnRecordsAffected(int RecordsAffected)
        {
            return  RecordsAffected;
        }

        /// <summary>
        /// Each name passed to the helper is the public member the caller touched, with property
        /// reads given in getter form such as get_FieldCount.
        /// </summary>
        public    override int  GetFieldCount()
        {
            Helper__ThrowError__ReaderWasClosed("get_FieldCount");

            return  0;
        }

        public    override string  GetName(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetName");

            return  null;
        }

        public    override int  GetOrdinal(string name)
        {
            Helper__ThrowError__ReaderWasClosed("GetOrdinal");

            return  -1;
        }

        public    override bool  FindOrdinal(tagDBID columnID, out int firstIndex, out int secondIndex)
        {
            Helper__ThrowError__ReaderWasClosed("FindOrdinal(columnID,...)");

            // Out parameters must be assigned before the method can return, so both get -1 and the
            // result is false if the helper comes back.
            firstIndex   = -1;
            secondIndex  = -1;
            return  false;
        }

        public    override Type  GetFieldType(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetFieldType");

            return  null;
        }

        public    override string  GetDataTypeName(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetDataTypeName");

            return  null;
        }

        public    override DataTable  GetSchemaTable()
        {
            Helper__ThrowError__ReaderWasClosed("GetSchemaTable");

            return  null;
        }



        public    override bool  HasRows()
        {
            Helper__ThrowError__ReaderWasClosed("get_HasRows");

            return  false;
        }

        /// <summary>
        /// Read is refused like every accessor, so a closed reader never advances to another row.
        /// </summary>
        public    override bool  Read()
        {
            Helper__ThrowError__ReaderWasClosed("Read");

            return  false;
        }

        /// <summary>
        /// Enumeration is refused before ParentReader or commandBehavior is examined.
        /// </summary>
        public    override IEnumerator  GetEnumerator(OleDbDataReader ParentReader, CommandBehavior commandBehavior)
        {
            Helper__ThrowError__ReaderWasClosed("GetEnumerator");

            return  null;
        }

        public    override bool  IsDBNull(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("IsDBNull");

            return  false;
        }


        /// <summary>
        /// The typed getters below share one pattern: raise the closed error under their own name,
        /// then return the type's default value (0, false, null, '\0', Guid.Empty, a MinValue or a
        /// Zero) to satisfy the signature.
        /// </summary>
        public    override sbyte    GetSByte(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetSByte");

            return  0;
        }

        public    override short    GetInt16(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetInt16");

            return  0;
        }

        public    override int      GetInt32(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetInt32");

            return  0;
        }

        public    override long     GetInt64(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetInt64");

            return  0;
        }

        public    override byte     GetByte(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetByte");

            return  0;
        }


        public    override ushort   GetUInt16(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetUInt16");

            return  0;
        }

        public    override uint     GetUInt32(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetUInt32");

            return  0;
        }

        public    override ulong    GetUInt64(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetUInt64");

            return  0;
        }

        public    override UIntPtr  GetUIntPtr(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetUIntPtr");

            return  UIntPtr.Zero;
        }


        public    override float     GetFloat(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetFloat");

            return  0;
        }

        public    override double    GetDouble(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetDouble");

            return  0;
        }

        public    override decimal   GetDecimal(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetDecimal");

            return  decimal.Zero;
        }

        public    override bool      GetBoolean(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetBoolean");

            return  false;
        }

        public    override Guid      GetGuid(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetGuid");

            return  Guid.Empty;
        }

        public    override DateTime  GetDateTime(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetDateTime");

            return  DateTime.MinValue;
        }

        public    override TimeSpan  GetTimeSpan(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetTimeSpan");

            return  TimeSpan.Zero;
        }

        public    override DateTimeOffset  GetDateTimeOffset(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetDateTimeOffset");

            return  DateTimeOffset.MinValue;
        }


        public    override string  GetString(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetString");

            return  null;
        }

        public    override char    GetChar(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetChar");

            return  '\0';
        }


        public    override byte[]  GetBytes(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetBytes");

            return  null;
        }

        /// <summary>
        /// The chunked overload reports the same name, GetBytes, as the whole-value overload, so
        /// the message does not tell the two apart; the same holds for GetChars.
        /// </summary>
        public    override long    GetBytes(int ordinal, long dataOffset,
                                            byte[] buffer, int bufferOffset, int length)
        {
            Helper__ThrowError__ReaderWasClosed("GetBytes");

            return  0;
        }


        public    override char[]  GetChars(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetChars");

            return  null;
        }

        public    override long    GetChars(int ordinal, long dataOffset,
                                            char[] buffer, int bufferOffset, int length)
        {
            Helper__ThrowError__ReaderWasClosed("GetChars");

            return  0;
        }


        public    override OleDbDataReader  GetData(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetData");

            return  null;
        }

        /// <summary>
        /// The transaction argument is not examined; the text-reader and stream getters fail
        /// exactly like the scalar getters.
        /// </summary>
        public    override TextReader  GetTextReader(int ordinal, OleDbTransaction Transaction)
        {
            Helper__ThrowError__ReaderWasClosed("GetTextReader");

            return  null;
        }

        public    override Stream  GetStream(int ordinal, OleDbTransaction Transaction)
        {
            Helper__ThrowError__ReaderWasClosed("GetStream");

            return  null;
        }




        public    override Array   GetArray(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetArray");

            return  null;
        }



        public    override object  GetValue(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("GetValue");

            return  null;
        }

        /// <summary>
        /// The two indexer forms report distinct names, get_Item(ordinal) and get_Item(name), so
        /// the message shows which overload was used.
        /// </summary>
        public    override object  get_Item(int ordinal)
        {
            Helper__ThrowError__ReaderWasClosed("get_Item(ordinal)");

            return  null;
        }

        public    override object  get_Item(string name)
        {
            Helper__ThrowError__ReaderWasClosed("get_Item(name)");

            return  null;
        }

        /// <summary>
        /// The values array is not written to, and 0 is returned if the helper comes back.
        /// </summary>
        public    override int     GetValues(object[] values)
        {
            Helper__ThrowError__ReaderWasClosed("GetValues");

            return  0;
        }



        /// <summary>
        /// Variant with no method name, using the message ID with suffix _0; in this class only
        /// SwitchToDetached calls it.
        /// </summary>
        private static void Helper__ThrowError__ReaderWasClosed()
        {
            ThrowSysError.invalid_operation
            (
                ErrSourceID.OleDbDataReader,
                ErrMessageID.data_reader__object_was_closed_0
            );
        }

        /// <summary>
        /// Variant that passes method_name as the single argument of the _1 message; every data and
        /// metadata member in this class goes through it.
        /// </summary>
        private static void Helper__ThrowError__ReaderWasClosed(string method_name)
        {
            ThrowSysError.invalid_operation
            (
                ErrSourceID.OleDbDataReader,
                ErrMessageID.data_reader__object_was_closed_1,
                method_name
            );
        }

    }  // class Core_DataReader__Closed

}  // namespace
