/*
 * Implements the detached state of a data reader's core object. The reader still answers depth,
 * records-affected and closed-state queries, but every row, column and schema member raises an
 * invalid-operation error that names the member. SwitchToDetached keeps this state. SwitchToActive
 * passes a supplied core reader to the owning OleDbDataReader through Dangerous__SetCoreDataReader
 * and checks that the call returns this instance. As with the closed state, the class holds no
 * instance fields, and Create returns one shared instance.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;

using fendevio.lib.oledb;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_DataReader__Detached : Core_DataReader
    {
        /// <summary>
        /// Declared with the base type; since the class holds no fields, this one object serves
        /// every detached reader.
        /// </summary>
        private static readonly Core_DataReader   sm_SingleInstance
                             = new Core_DataReader__Detached();

        /// <summary>
        /// Private so that no second instance can be created.
        /// </summary>
        private Core_DataReader__Detached()
        {
        }

        /// <summary>
        /// Hands out the shared instance; no allocation happens per call.
        /// </summary>
        public static Core_DataReader Create()
        {
            return sm_SingleInstance;
        }

        /// <summary>
        /// The reader is already detached, so detaching again changes nothing and returns the same
        /// shared instance.
        /// </summary>
        public    override Core_DataReader  SwitchToDetached(OleDbDataReader DataReader)
        {
            return  this;
        }

        public    override Core_DataReader  SwitchToActive(OleDbDataReader DataReader, Core_DataReader CoreDataReader)
        {
            // Passes both the new core reader and this instance, then expects this instance back;
            // any other result is reported below as an unexpected multithreading issue.
            Core_DataReader  result = DataReader.Dangerous__SetCoreDataReader(CoreDataReader, this);

            if (this != result)
            {
                // The bug check names this class and method and carries the tag #001, which
                // identifies this exact check site in the report.
                ThrowBugCheck.unexpected_mt_issue(ErrSourceID.Core_DataReader__Detached,
                                                  nameof(Core_DataReader__Detached.SwitchToActive),
                                                  "#001");
            }

            // The value returned is the result of Dangerous__SetCoreDataReader, which, once the
            // check passes, is this detached instance itself and not CoreDataReader.
            return  result;
        }

        /// <summary>
        /// Returns false: detached is a state distinct from closed, even though most members refuse
        /// in both.
        /// </summary>
        public    override bool  IsClosedState()
        {
            return  false;
        }


        /// <summary>
        /// Depth stays readable while detached, and the caller's value comes back unchanged; the
        /// closed state raises an error here instead.
        /// </summary>
        public    override int  ReturnDepth(int Depth)
        {
            return  Depth;
        }

        /// <summary>
        /// Records-affected passes through exactly as in the closed state, so 0 in gives 0 out.
        /// </summary>
        public    override int  ReturnRecordsAffected(int RecordsAffected)
        {
            return  RecordsAffected;
        }

        /// <summary>
        /// Column and schema metadata are unavailable while detached; the error names the property
        /// as its getter, get_FieldCount.
        /// </summary>
        public    override int  GetFieldCount()
        {
            Helper__ThrowError__ReaderWasDetached("get_FieldCount");

            return  0;
        }

        public    override string  GetName(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetName");

            return  null;
        }

        public    override int  GetOrdinal(string name)
        {
            Helper__ThrowError__ReaderWasDetached("GetOrdinal");

            return  -1;
        }

        public    override bool  FindOrdinal(tagDBID columnID, out int firstIndex, out int secondIndex)
        {
            Helper__ThrowError__ReaderWasDetached("FindOrdinal(columnID,...)");

            // Both out parameters must be assigned before returning, so each gets -1 and the
            // result is false if the helper comes back.
            firstIndex   = -1;
            secondIndex  = -1;
            return  false;
        }


        public    override Type  GetFieldType(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetFieldType");

            return  null;
        }


        public    override string  GetDataTypeName(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetDataTypeName");

            return  null;
        }


        /// <summary>
        /// The schema table cannot be produced in this state either; null follows only to satisfy
        /// the signature.
        /// </summary>
        public    override DataTable  GetSchemaTable()
        {
            Helper__ThrowError__ReaderWasDetached("GetSchemaTable");

            return  null;
        }



        public    override bool  HasRows()
        {
            Helper__ThrowError__ReaderWasDetached("get_HasRows");

            return  false;
        }

        /// <summary>
        /// Row navigation is refused, so a detached reader cannot advance even if rows remain.
        /// </summary>
        public    override bool  Read()
        {
            Helper__ThrowError__ReaderWasDetached("Read");

            return  false;
        }

        /// <summary>
        /// Refused before ParentReader or commandBehavior is looked at.
        /// </summary>
        public    override IEnumerator  GetEnumerator(OleDbDataReader ParentReader, CommandBehavior commandBehavior)
        {
            Helper__ThrowError__ReaderWasDetached("GetEnumerator");

            return  null;
        }

        public    override bool  IsDBNull(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("IsDBNull");

            return  false;
        }


        /// <summary>
        /// The typed getters below share one pattern: raise the detached error under their own
        /// name, then return the type's default value, such as 0, false, null, Guid.Empty or a
        /// MinValue, to satisfy the signature.
        /// </summary>
        public    override sbyte    GetSByte(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetSByte");

            return  0;
        }

        public    override short    GetInt16(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetInt16");

            return  0;
        }

        public    override int      GetInt32(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetInt32");

            return  0;
        }

        public    override long     GetInt64(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetInt64");

            return  0;
        }

        public    override byte     GetByte(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetByte");

            return  0;
        }


        public    override ushort   GetUInt16(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetUInt16");

            return  0;
        }

        public    override uint     GetUInt32(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetUInt32");

            return  0;
        }

        public    override ulong    GetUInt64(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetUInt64");

            return  0;
        }

        public    override UIntPtr  GetUIntPtr(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetUIntPtr");

            return  UIntPtr.Zero;
        }


        public    override float     GetFloat(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetFloat");

            return  0;
        }

        public    override double    GetDouble(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetDouble");

            return  0;
        }

        public    override decimal   GetDecimal(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetDecimal");

            return  decimal.Zero;
        }

        public    override bool      GetBoolean(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetBoolean");

            return  false;
        }

        public    override Guid      GetGuid(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetGuid");

            return  Guid.Empty;
        }

        public    override DateTime  GetDateTime(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetDateTime");

            return  DateTime.MinValue;
        }

        public    override TimeSpan  GetTimeSpan(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetTimeSpan");

            return  TimeSpan.Zero;
        }

        public    override DateTimeOffset  GetDateTimeOffset(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetDateTimeOffset");

            return  DateTimeOffset.MinValue;
        }


        public    override string  GetString(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetString");

            return  null;
        }

        public    override char    GetChar(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetChar");

            return  '\0';
        }


        public    override byte[]  GetBytes(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetBytes");

            return  null;
        }

        /// <summary>
        /// The chunked overload reports the same name as the whole-value GetBytes, so the message
        /// cannot distinguish them; GetChars behaves the same way.
        /// </summary>
        public    override long    GetBytes(int ordinal, long dataOffset,
                                            byte[] buffer, int bufferOffset, int length)
        {
            Helper__ThrowError__ReaderWasDetached("GetBytes");

            return  0;
        }


        public    override char[]  GetChars(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetChars");

            return  null;
        }

        public    override long    GetChars(int ordinal, long dataOffset,
                                           char[] buffer, int bufferOffset, int length)
        {
            Helper__ThrowError__ReaderWasDetached("GetChars");

            return  0;
        }


        public    override OleDbDataReader  GetData(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetData");

            return  null;
        }

        /// <summary>
        /// The transaction argument is not examined; the text-reader and stream getters fail
        /// exactly like the scalar getters.
        /// </summary>
        public    override TextReader  GetTextReader(int ordinal, OleDbTransaction Transaction)
        {
            Helper__ThrowError__ReaderWasDetached("GetTextReader");

            return  null;
        }

        public    override Stream  GetStream(int ordinal, OleDbTransaction Transaction)
        {
            Helper__ThrowError__ReaderWasDetached("GetStream");

            return  null;
        }



        public    override Array   GetArray(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetArray");

            return  null;
        }



        public    override object  GetValue(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("GetValue");

            return  null;
        }


        /// <summary>
        /// The two indexer forms report get_Item(ordinal) and get_Item(name) respectively, so the
        /// message shows which overload was used.
        /// </summary>
        public    override object  get_Item(int ordinal)
        {
            Helper__ThrowError__ReaderWasDetached("get_Item(ordinal)");

            return  null;
        }

        public    override object  get_Item(string name)
        {
            Helper__ThrowError__ReaderWasDetached("get_Item(name)");

            return  null;
        }

        /// <summary>
        /// The values array is not written to, and 0 is returned if the helper comes back.
        /// </summary>
        public    override int     GetValues(object[] values)
        {
            Helper__ThrowError__ReaderWasDetached("GetValues");

            return  0;
        }



        /// <summary>
        /// Raises the detached error using the message ID with suffix _0 and no arguments.
        /// </summary>
        private static void Helper__ThrowError__ReaderWasDetached()
        {
            ThrowSysError.invalid_operation
            (
                ErrSourceID.OleDbDataReader,
                ErrMessageID.data_reader__object_was_detached_0
            );
        }

        /// <summary>
        /// Used by every refusing member; passes method_name as the single argument of the _1
        /// message.
        /// </summary>
        private static void Helper__ThrowError__ReaderWasDetached(string method_name)
        {
            ThrowSysError.invalid_operation
            (
                ErrSourceID.OleDbDataReader,
                ErrMessageID.data_reader__object_was_detached_1,
                method_name
            );
        }

    }  // class Core_DataReader__Detached
}  // namespace
