/*
 * Reads records in sequence from a Btrieve data file through the native BTRCALL entry point and
 * decodes field values from the raw record buffer. Open may copy the file to a temp directory,
 * resolves its short path, takes a record count from the header bytes and issues the native open.
 * Each Read then fetches the next record into dataBuffer until status 9, when the reader closes
 * itself. GetValue and the typed getters decode the current record from the FileDefinition's
 * positions and types. All native calls go through BTROPEN, which retries statuses 11 and 12 with
 * a growing wait; Dispose closes and may delete the temp copy.
 */
using System;
using System.Runtime.InteropServices;
using galvotor.Library.DataProviders.Btrieve.Objects;
using System.Globalization;
using System.Threading;

namespace galvotor.Library.DataProviders.Btrieve.Helpers
{
    public class BtrieveFileReader : IDisposable
    {
        /// <summary>
        /// Shared with the caller: Open writes ShortFileName and recCount back into it, and
        /// GetValue looks fields up in its fields list by index.
        /// </summary>
        FileDefinition fileDef;
        /// <summary>
        /// Open fills this with the short path and a trailing \0 for the open call; BTROPEN
        /// replaces it with 255 spaces before every other operation.
        /// </summary>
        char[] keyBuff;
        /// <summary>
        /// Passed as the position block to every BTRCALL; it is created only in Open, so one array
        /// serves the open, all reads and the close.
        /// </summary>
        byte[] bDataBuff;
        /// <summary>
        /// Holds the latest call's record; BTROPEN assigns a new struct before each call, so
        /// decoded values come from the most recent operation.
        /// </summary>
        RecordBuffer dataBuffer;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RecordBuffer
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3072)]
            public Byte[] dataBuffer;
        }
		
        [DllImport("wbtrv32.dll", CharSet = CharSet.Ansi)]
        private static extern Int16 BTRCALL(
            UInt16 operation,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 128)] Byte[] posBlock,
            [MarshalAs(UnmanagedType.Struct)]
            ref RecordBuffer dataBuffer,
            ref int dataLength,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 255)] char[] keyBuffer,
            UInt16 keyLength,
            UInt16 keyNumber);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, PreserveSig = true, SetLastError = false)]
        private static extern int GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)] string path,
            [MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder shortPath,
            int shortPathLength
        );

        Int32 dataLen;
        /// <summary>
        /// recordCount chooses the first-record operation while it is 0; cumulative_recno is the
        /// 1-based index GetValue returns for RecordIndex fields. Open resets both and each
        /// successful Read increments both.
        /// </summary>
        int recordCount = 0;
        long cumulative_recno;
        bool isOpen = false;
        /// <summary>
        /// The executing assembly's directory; BTROPEN makes it the process working directory once
        /// when a call returns status 20.
        /// </summary>
        string isExeDir;
        #region Constructors & Destructors
        public BtrieveFileReader(FileDefinition fileDefinition)
        {
            fileDef = fileDefinition;
            dataBuffer = new RecordBuffer();
            dataLen = Marshal.SizeOf(dataBuffer);

            // "...\bin\Debug"
            isExeDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }
        #endregion
        public void Open()
        {
            Int16 status;
            // A blank TempDirectory disables copying even when CopyFileToTempDirectory is set.
            // Example: C:\data\CUST.BTR is copied, overwriting any earlier copy, to
            // CUST.btr_temp_copy in the temp directory, and that copy is what gets opened and what
            // Dispose may delete.
            if (fileDef.CopyFileToTempDirectory && !String.IsNullOrWhiteSpace(fileDef.TempDirectory))
            {
                System.IO.FileInfo fInfo = new System.IO.FileInfo(fileDef.fileName);
                string fileNameBase = System.IO.Path.GetFileNameWithoutExtension(fInfo.Name);
                fileNameBase = fileNameBase + ".btr_temp_copy";
                galvotor.Library.BaseObjects.ManageProgress.SetCurrentAction("Copying file " + fInfo.Name + " to " + fileNameBase + " in " + fileDef.TempDirectory + " for processing....");
                string fileDestination = System.IO.Path.Combine(fileDef.TempDirectory, fileNameBase);
                System.IO.File.Copy(fileDef.fileName, fileDestination, true);
                fileDef.ShortFileName = GetShortPath(fileDestination);
                galvotor.Library.BaseObjects.ManageProgress.SetCurrentAction(String.Empty);
            } else
            {
                fileDef.ShortFileName = GetShortPath(fileDef.fileName);
            }
            
            // Tested on the resolved short path, so a path that did not resolve fails here before
            // any native call.
            if (!(new System.IO.FileInfo(fileDef.ShortFileName)).Exists)
                throw new ArgumentException("Provided File Path does not exist.");

            if (fileDef.fieldCount == 0)
                throw new ArgumentException("You need to add atleast one field (FileDefinition.GetNewFieldDefinition())");
            
            fileDef.recCount = GetUsedRecordCountFromFileHeader(fileDef.ShortFileName);

            bDataBuff = new Byte[1024];
            keyBuff = (fileDef.ShortFileName + "\0").ToCharArray();
            recordCount = 0;
            cumulative_recno = 0;
            // isOpen stays false until the open succeeds, so the Close inside checkStatus issues
            // no native close for a file that never opened.
            isOpen = false;
            status = BTROPEN(0);
            checkStatus(status);
            isOpen = true;
        }

        /// <summary>
        /// This gets the next record into the data buffer; field values are then read with GetValue
        /// and the typed getters.
        /// </summary>
        /// <returns></returns>
        public bool Read()
        {
            UInt16 operationCode;
            Int16 status = 0;
            // A closed reader reopens here, and Open resets both counters, so calling Read again
            // after it returned false starts over at the first record.
            if (!this.isOpen)
                this.Open();

            // Operation 12 serves the first fetch after Open and 6 every later one; recordCount
            // tells them apart.
            operationCode = (recordCount == 0) ? (UInt16)12 : (UInt16)6;

            // status returned - use checkStatus(status) to make sure the status is 0 so the actions are okay.
            status = BTROPEN(operationCode);

            // Status 9 ends iteration: the reader closes itself and returns false rather than
            // throwing; any other non-zero status closes and throws through checkStatus.
            if (status == 9)
            {
                Close();
                return false;
            }
            checkStatus(status);

            // Counters advance only after a successful fetch, so after the first true
            // cumulative_recno is 1.
            this.recordCount++;
            this.cumulative_recno++;
            return true;
        }

        /// <summary>
        /// Return the RecordBufferBytes as a byte[] - useful for saving the data and later 
        /// setting the record.
        /// </summary>
        /// <returns></returns>
        public byte[] GetRecordBuffer()
        {
            // Every BTROPEN, including the two inside Close, replaces dataBuffer, so take this
            // right after the Read whose record is wanted.
            return dataBuffer.dataBuffer;
        }

        public void Close()
        {
            // Operations 28 then 25 are issued only when open, and their statuses are ignored;
            // isOpen is cleared either way, so a second Close issues nothing.
            if (this.isOpen)
            {
                BTROPEN(28);
                BTROPEN(25);
            }
            this.isOpen = false;
        }

        public bool IsOpen
        {
            get { return isOpen; }
        }

        #region BtrieveHelperFunction
        /// <summary>
        /// Function to call a Btrieve operation on the btr file, retrying while the file is locked
        /// </summary>
        /// <param name="operation"></param>
        /// <returns></returns>
        Int16 BTROPEN(UInt16 operation)
        {
            Int16 status = 0;
            // Retry settings for statuses 11 and 12: at most 200 retries, with the first wait at
            // 500 ms.
            double waittime = 500; //ms
            int trycount = 0, maxrepeat = 200;
            UInt16 keylength;
            bool statusChanged = false;
            double multiplier = 1.1; int minWait = 50, maxWait = 1000;

            while (true) {
                try
                {
                    keylength = 255;
                    // A new struct and the full length on every attempt, so nothing from an
                    // earlier record or a shortened length carries into this call.
                    dataBuffer = new RecordBuffer();
                    dataLen = Marshal.SizeOf(dataBuffer);
                    // Only operation 0 uses the key buffer built by Open; every other operation
                    // overwrites keyBuff with spaces first.
                    if (operation == 0)
                    {
                        status = BTRCALL(operation, //operation
                            bDataBuff, //posBlock
                            ref dataBuffer, //data buffer
                            ref dataLen, //data length
                            keyBuff, //key buffer - filepath must be ASCII data type so ended with \0
                            keylength, //key length
                            0); // key number is ignored

                    } else
                    {
                        keylength = 255;
                        keyBuff = new string(' ', keylength).ToCharArray();

                        status = BTRCALL(operation, //operation
                            bDataBuff, //posBlock
                            ref dataBuffer, //data buffer
                            ref dataLen, //data length
                            keyBuff, //key buffer
                            keylength, //key length
                            0); // key number is ignored

                    }

                    // if success (status==0), break out of the loop
                    if (status == 0)
                    {
                        break;
                    } else
                    {
                        // Status 20 sets the process working directory to the assembly's directory
                        // once and retries; a second status 20 leaves the loop and is returned.
                        if ((status == 20) && (!statusChanged))
                        {
                            statusChanged = true;
                            System.IO.Directory.SetCurrentDirectory(this.isExeDir);
                        }
                        else if (status == 94)
                        {
                            // Status 94 is not retried; the exception carries the original file
                            // path.
                            throw new Exception("By default, Btrieve performs access control by using the working directory a Btrieve client application is using when it makes the first connection to the data file. Since the .exe and .btr files are in seperate directories, default Btrieve behavior does not work. You will need to reverse engineer WBTRV32.DLL to fix issue with incorrect working directory. The concept is not to pass in the full path to FileName but to Path and the FileName says Btrieve to combine them.\nhttps://seldero.home.blog/2021/05/12/migrating-legacy-datafiles-with-net-4-5-x-request-for-troubleshooting-to-actian-technical-support/. \n\nFor now, just copy the .btr file into the .exe file directory and then call TransferBtrToDatabase. Exception Message: " + fileDef.fileName);
                        } else if ((status==11) || (status == 12))
                        {
                            // the file may be locked (status 11 or 12), so retry with a growing wait.
                            if (trycount >= maxrepeat)
                            {
                                // we cannot try more than this.
                                break;
                            }
                            else
                            {
                                // The message shows the count before it is incremented, so the
                                // first retry reports 0 attempts; once 200 retries are used the
                                // loop exits and returns the last 11 or 12.
                                galvotor.Library.BaseObjects.ManageProgress.SetCurrentAction(String.Format("Attempting to open Btrieve .btr file failed. Number of Attempts = {0}. \n\t{1}\n\t . Retrying in {2} milliseconds.\n", trycount, status, waittime.ToString("0")));
                                trycount = trycount + 1;
                                Thread.Sleep(Convert.ToInt32(waittime));

                                // Each wait is 1.1 times the last, dropping to 50 ms once it
                                // passes 1000 ms: 500, 550, 605, 666, 732, 805, 886, 974, then
                                // 1072 becomes 50 and growth restarts.
                                waittime = waittime * multiplier;
                                if (waittime > maxWait)
                                    waittime = minWait;
                            }
                        } else
                        {
                            // Any other status, including the 9 that Read treats as the end,
                            // leaves the loop at once and goes back to the caller.
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return status;
        }

        void checkStatus(int status)
        {
            // Closes first so a failed call does not leave the file open, then throws with both
            // the original and the short path.
            if (status != 0)
            {
                Close();
                throw new Exception(String.Format("Btrieve Error Code {0} from {1} or from short file path {2}.", status, fileDef.fileName, fileDef.ShortFileName));
            }
        }

        /// <summary>
        /// Called by Programmer to close a btr file, releasing the locks on the record
        /// </summary>
        public void Dispose()
        {
            if (this.isOpen)
            {
                Close();
            }

            // Deletes only when both flags are set and the short name still ends with the copy
            // suffix Open added; a failed delete is swallowed so it does not escape Dispose.
            if (this.fileDef.AutoDeleteTempFile && this.fileDef.CopyFileToTempDirectory)
            {
                try
                {
                    if (fileDef.ShortFileName.EndsWith(".btr_temp_copy"))
                        System.IO.File.Delete(fileDef.ShortFileName);
                } catch (Exception)
                {
                    // pass
                }
            }
        }
        #endregion
        #region BtrieveHelperFunctions
        /// <summary> 
        /// Returns the short path. 
        /// </summary> 
        /// <param name="longPath">Relative or absolute path.</param> 
        /// <returns>Short path or empty string on error.</returns> 
        public string GetShortPath(string longPath)
        {
            System.Text.StringBuilder shortPathBuilder = new System.Text.StringBuilder(255);
            GetShortPathName(longPath, shortPathBuilder, shortPathBuilder.Capacity);
            return shortPathBuilder.ToString();
        }
        #endregion
        #region BtrFunctionsFromRBses - FormerBtrieveHelper
        /// <summary>
        /// offsetfromstart is 1-based, so 27 seeks to byte index 26; bytes land at the start of
        /// bdata. Any IOException, including a missing file, gives false, while other exceptions
        /// propagate.
        /// </summary>
        private bool GetBtrFileLenFromSize(string filename, ref byte[] bdata, int offsetfromstart, int numbytestoread)
        {
            bool success = false;
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    fs.Seek(offsetfromstart - 1, System.IO.SeekOrigin.Begin);
                    fs.Read(bdata, 0, numbytestoread);
                    success = true;
                }
            }
            catch (System.IO.IOException)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Reads the first 77 bytes and returns the byte at index 76 when the file begins with 70,
        /// 67, else the byte at index 8. An unreadable file gives 0, and GetBtrFileRecLen only
        /// tests whether the result is 8 or more.
        /// </summary>
        private long GetFileFixIsOldVersusNew(string filename)
        {
            byte[] databuff;
            long slen, recountlen;

            long recountlenlong = 0;
            databuff = new byte[5 + 72];
            if (GetBtrFileLenFromSize(filename, ref databuff, 1, 5 + 72))
            {
                if ((databuff[0] == 70) && (databuff[1] == 67)) //; FC
                {
                    slen = (databuff[5 + 71]);
                    // Accepted values are 6–9, 249 or 250 here and 3–5 in the other branch;
                    // anything else gives -1.
                    if (((slen >= 6) && (slen <= 9)) || (slen == 249) || (slen == 250))
                    {
                        recountlenlong = slen;
                    }
                    else
                    {
                        recountlenlong = -1;
                    }
                }
                else
                {
                    slen = (databuff[8]);
                    if ((slen >= 3) && (slen <= 5))
                    {
                        recountlenlong = slen;
                    }
                    else
                    {
                        recountlenlong = -1;
                    }
                }
            }
            recountlen = recountlenlong;
            return recountlen;
        }
        /// <summary>
        /// Reads two 4-byte counts, at 1-based offset 27 and at 27 plus the record length, drops
        /// any above 1,000,000 and returns the larger; Open stores the result in fileDef.recCount.
        /// </summary>
        private long GetUsedRecordCountFromFileHeader(string filename)
        {
            byte[] databuff;
            long recordcountfirstbyte = 0;
            long recordcountsecondbyte = 0;
            databuff = new byte[4];
            long offset;
            int offset2;
            long retval;
            offset = GetFileFixIsOldVersusNew(filename);
            offset2 = 27;
            if (GetBtrFileLenFromSize(filename, ref databuff, offset2, 4))
            {
                if (databuff[1] < 128)
                {
                    // The bytes combine as b1·2^24 + b0·2^16 + b3·2^8 + b2, two little-endian
                    // 16-bit words with the high word first; e.g. {0, 0, 44, 1} gives 256 + 44 =
                    // 300. A top byte of 128 or more leaves the count at 0.
                    recordcountfirstbyte = (databuff[0] * (long)Math.Pow(16, 4)) + (databuff[1] * (long)Math.Pow(16, 6)) + (databuff[3] * (long)Math.Pow(16, 2)) + (databuff[2]);
                }
            }
            // If the length read fails, GetBtrFileRecLen returns -1 and this read starts at offset
            // 26.
            offset2 = 27 + GetBtrFileRecLen(filename, offset);
            if (GetBtrFileLenFromSize(filename, ref databuff, offset2, 4))
            {
                if (databuff[1] < 128)
                {
                    recordcountsecondbyte = (databuff[0] * (long)Math.Pow(16, 4)) + (databuff[1] * (long)Math.Pow(16, 6)) + (databuff[3] * (long)Math.Pow(16, 2)) + (databuff[2]);
                }
            }
            //; if a really large data sate.
            if (recordcountfirstbyte > 1000000)
                recordcountfirstbyte = 0;

            if (recordcountsecondbyte > 1000000)
                recordcountsecondbyte = 0;

            // Both reads failing or being dropped gives 0; counts of 300 and 0 give 300.
            if (recordcountfirstbyte > recordcountsecondbyte)
            {
                retval = recordcountfirstbyte;
            }
            else
            {
                retval = recordcountsecondbyte;
            }
            return retval;
        }

        /// <summary>
        /// Reads a 2-byte little-endian length at 1-based offset 43 when the header byte is 8 or
        /// more (8, 9, 249, 250), otherwise at offset 9, which also covers -1 and 0; e.g. bytes {0,
        /// 1} give 256, and a failed read gives -1.
        /// </summary>
        private int GetBtrFileRecLen(string filename, long offset)
        {
            byte[] databuff;
            int reclen = -1;
            int newoffset;
            databuff = new byte[4];
            if (offset >= 8)
            {
                newoffset = 43;
            }
            else
            {
                newoffset = 9;
            }
            if (GetBtrFileLenFromSize(filename, ref databuff, newoffset, 2))
            {
                reclen = databuff[0] + databuff[1] * 256;
            }
            return reclen;
        }
        #endregion

        /// <summary>
        /// SmallInt fields box a short, which this cast expects; any non-zero byte is true.
        /// </summary>
        public bool GetBoolean(int fieldIndex)
        {
            return (short) GetValue(fieldIndex) != 0;
        }
        public System.DateTime GetDateTime(int fieldIndex)
        {
            return (System.DateTime) GetValue(fieldIndex);
        }
        public decimal GetDecimal(int fieldIndex)
        {
            return (decimal)GetValue(fieldIndex);
        }
        public double GetDouble(int fieldIndex)
        {
            return (double)GetValue(fieldIndex);
        }
        public float GetFloat(int fieldIndex)
        {
            return (float)GetValue(fieldIndex);
        }
        /// <summary>
        /// The getters unbox, so GetValue's boxed type must match exactly: long for Integer,
        /// UInteger and RecordIndex fields, int only for TinyInt, short for SmallInt, double for
        /// Double, DateTime for Date and string for the string kinds; a mismatch throws
        /// InvalidCastException.
        /// </summary>
        public long GetInt64(int fieldIndex)
        {
            return (long)GetValue(fieldIndex);
        }
        public int GetInt32(int fieldIndex)
        {
            return (int)GetValue(fieldIndex);
        }
        public short GetInt16(int fieldIndex)
        {
            return (short)GetValue(fieldIndex);
        }
        public string GetString(int fieldIndex)
        {
            return (string) GetValue(fieldIndex);
        }

        public object GetValue(int fieldIndex)
        {
            // The index selects a FieldDefinition whose fldType picks the decoder and whose
            // startPos and length locate the bytes in the record from the last successful Read.
            FieldDefinition fldDef = fileDef.fields[fieldIndex];
            switch (fldDef.fldType)
            {
                case FieldDataTypeEnum.Char_ddfString_TypeCode0:
                    return GetValue_String_F(fldDef);
                case FieldDataTypeEnum.Char_ddfString_TypeCode0_TrimEnd:
                    return GetValue_String_F(fldDef).TrimEnd();

                case FieldDataTypeEnum.VarChar_ddfLongVarChar_8bytes_TypeCode21:
                    return GetValue_String_Z(fldDef);

                case FieldDataTypeEnum.Date_ddfDate_4bytes_TypeCode3:
                    return GetValue_Date(fldDef);

                case FieldDataTypeEnum.Double_ddfFloat_8bytes_TypeCode2:
                    return GetValue_Double_Numeric(fldDef);
                case FieldDataTypeEnum.Double_ddfFloat_8bytes_TypeCode2_AsIntString:
                    // Formatted with the invariant culture and trimmed: 1234.0 gives "1234" and
                    // 12.5 gives "12.5".
                    return String.Format(CultureInfo.InvariantCulture, "{0}", GetValue_Double_Numeric(fldDef)).Trim();

                case FieldDataTypeEnum.UInteger_ddfUnsignedBinary_4bytes_TypeCode14:
                    return GetValue_Integer_UInt32(fldDef);
                case FieldDataTypeEnum.Integer_ddfInteger_4bytes_TypeCode1:
                    return GetValue_Integer(fldDef);

                case FieldDataTypeEnum.TinyInt_ddfInteger_1byte_TypeCode1:
                    return GetValue_Integer_Byte(fldDef);

                case FieldDataTypeEnum.SmallInt_ddfInteger_2bytes_TypeCode1:
                    // SmallInt fields come back as the boxed short GetValue_Boolean reads from one
                    // byte.
                    return GetValue_Boolean(fldDef);

                case FieldDataTypeEnum.RecordIndex:
                    // Uses no bytes: the 1-based count of successful Reads since Open.
                    return cumulative_recno;

                default:
                    throw new NotImplementedException("Field of Type: " + fldDef.fldType.ToString() + " not supported. Field Name: " + fldDef.name);

            }
        }

        /// <summary>
        /// The length prefix is one byte 8 positions before the field, clamped to the field length;
        /// e.g. startPos 20 reads it at index 11, and a prefix of 30 with length 25 gives 25 chars.
        /// A startPos below 9 indexes before the buffer and throws.
        /// </summary>
        private string GetValue_String_Z(FieldDefinition fldDef) //up to len of Char Array
        {
            int startPos; // base 1
            int length;
            int pos;
            int length_valid, length_bytelen;
            string s;
            startPos = (fldDef.startPos - 1);
            length = fldDef.length;
            length_bytelen = (dataBuffer.dataBuffer[startPos - 8]);
            length_valid = length_bytelen;
            if (length_valid > length)
                length_valid = length;
            s = "";
            for (pos = 0; pos < length_valid; pos++)
                s += Convert.ToChar(dataBuffer.dataBuffer[startPos + pos]);
            return s;
        }

        private string GetValue_String_F(FieldDefinition fldDef)
        {
            int startPos = (fldDef.startPos - 1);
            int length = fldDef.length;

            string s;
            s = "";
            // Copies exactly length bytes, so padding and \0 bytes stay in the string; the TrimEnd
            // variant strips trailing whitespace but not \0.
            for (int pos = 0; pos < length; pos++)
                s += Convert.ToChar(dataBuffer.dataBuffer[startPos + pos]);
            return s;

        }

        private short GetValue_Boolean(FieldDefinition fldDef)
        {
            int startPos = (fldDef.startPos - 1);
            short value;
            byte[] pData = dataBuffer.dataBuffer;
            value = pData[startPos];
            return value;

        }
        private int GetValue_Integer_Byte(FieldDefinition fldDef)
        {
            int startPos = (fldDef.startPos - 1);
            int value;
            byte[] pData = dataBuffer.dataBuffer;
            value = pData[startPos];
            return value;

        }

        private long GetValue_Integer_UInt32(FieldDefinition fldDef)
        {
            // technically not a LE Binary
            int startPos = (fldDef.startPos - 1);
            long value;
            int d;
            byte[] pData = dataBuffer.dataBuffer;
            d = pData[startPos + 1];
            if (d >= 128)
            {
                d = d - 256;
            }
            // Same word order as the header counts, b0·2^16 + b1·2^24 + b2 + b3·2^8, with b1
            // signed; e.g. {1, 0, 44, 1} gives 65536 + 300 = 65836, and {0, 255, 0, 0} gives
            // -16777216.
            value = (long)((pData[startPos] * Math.Pow(16, 4)) + (d * Math.Pow(16, 6)) + pData[startPos + 2] + (pData[startPos + 3] * Math.Pow(16, 2)));
            return value;
        }

        private long GetValue_Integer(FieldDefinition fldDef)
        {
            int startPos = (fldDef.startPos - 1);
            long value;
            int d;
            byte[] pData = dataBuffer.dataBuffer;
            d = pData[startPos + 3];
            if (d >= 128)
            {
                d = d - 256;
            }
            // Little-endian with the top byte signed, i.e. 4-byte two's complement; e.g. {255,
            // 255, 255, 255} gives 65535 + 16711680 - 16777216 = -1.
            value = (long)(pData[startPos] + (pData[startPos + 1] * Math.Pow(16, 2)) + (pData[startPos + 2] * Math.Pow(16, 4)) + (d * Math.Pow(16, 6)));
            return value;

        }

        private DateTime GetValue_Date(FieldDefinition fldDef) //D field
        {
            int startPos = (fldDef.startPos - 1);
            byte[] pData = dataBuffer.dataBuffer;
            byte d, m;
            short y;
            d = pData[startPos];
            m = pData[startPos + 1];
            // Day, month, then a little-endian 16-bit year: {15, 6, 208, 7} is 15 June 2000, since
            // 7·256 + 208 = 2000; years above 32767 turn negative in the short and fail the range
            // test.
            y = (short) (pData[startPos + 2] + 256 * pData[startPos + 3]);
            // The range tests run first because && short-circuits, which keeps DaysInMonth,
            // throwing for a month outside 1–12, from seeing bad input.
            DateTime returnValue;
            // Day 31 in a 30-day month fails the days-in-month part of this check and is treated
            // as invalid.
            if ((d >= 1) && (d <= 31) && (m >= 1) && (m <= 12) && (y >= 1600) && (y <= 2100) && (d <= DateTime.DaysInMonth(y, m)))
            {
                // valid dates, probably 
                returnValue = new DateTime(y, m, d);
            } else {
                // invalid dates are set to new DateTime(1899, 12, 31)
                returnValue = new DateTime(1899, 12, 31);
            }
            return returnValue;
        }

        /// <summary>
        /// Reverses the 8 field bytes so bb[0] is the field's last byte, strips a sign from bb[0]
        /// above 128, and decodes by bb[0]: 63, 64 or 65, with any other value giving 0.
        /// </summary>
        private double GetValue_Double_Numeric(FieldDefinition fldDef)
        {
            //Old numeric values 
            int startPos = (fldDef.startPos - 1);
            byte[] pData = dataBuffer.dataBuffer;
            bool isminus = false;
            int ii;
            byte[] bb;
            double finalval, val1, val2, val3;
            long expe, den;
            double num, num2;
            long modb;
            int pos;

            bb = new byte[8];
            for (ii = 0; ii < 8; ii++)
            {
                bb[7 - ii] = pData[ii + startPos];
            }
            if (bb[0] > 128)
            {
                //sign
                bb[0] = Convert.ToByte(bb[0] - 128);
                isminus = true;
            }
            val1 = 0.0;
            switch (bb[0])
            {
                // E.g. field bytes 0, 0, 0, 0, 0, 0, 240, 63 give bb[1] = 240, so expe 15, den 16
                // and val1 = 2^0 + 0/16 = 1; zero tail bytes add nothing.
                case 63:
                    if ((bb[1] != 240) && (bb[1] > 80))
                        pos = 0; //"error
                    expe = (long)(Math.Floor((double)(bb[1] / 16.0)));
                    den = (long)Math.Floor(16 * Math.Pow(2, 15 - expe));
                    val1 = Math.Pow(2, (expe - 15));
                    val1 = val1 + ((double)(bb[1] - (expe * 16)) / den);
                    pos = 2;
                    for (; pos < 8; pos++)
                    {
                        val1 = val1 + bb[pos] / Math.Pow(2, (8 * pos) + 11 - expe);
                    }
                    break;
                // Picks one of four formulas by bb[1]; e.g. bb[1] = 16 with zero tail bytes takes
                // the second, where den is 4, modb 16, val1 = 2^2 = 4 and val3 = 16 - 16 = 0, so
                // the result is 4.
                case 64:
                    if (bb[1] <= 7)
                    {
                        val1 = Math.Pow(2, Math.Floor(Math.Floor((double)(bb[1] / 16.0)) + 1 + bb[1] % 16) / 16.0);
                        val1 = Math.Pow(2, Math.Floor((double)(bb[1] / 16 + 1))) + Math.Floor((double)((bb[1] % 16) / 16));
                        modb = 0;
                        den = 8;
                        val3 = 0.0;
                        // Folds the tail into a fraction from the last byte inward, dividing by
                        // 256 at each step; a lone 128 in bb[7] gives 128/256^6.
                        for (pos = 7; pos > 1; pos--)
                            val3 = (val3 + (bb[pos])) / 256;
                        val3 = val3 + (bb[1]) - modb;
                        val1 = val3 / den + val1;
                    }
                    else if ((bb[1] > 7) && (bb[1] <= 63))
                    {
                        den = (long)(Math.Pow(2, (3 - Math.Floor((double)(bb[1] / 16.0)))));
                        modb = ((long)Math.Floor((double)(bb[1] / den))) * den;
                        val1 = Math.Pow(2, Math.Floor((double)(bb[1] / 16.0 + 1))) + Math.Floor((double)(((bb[1] % 16)) / den));
                        val3 = 0.0;
                        for (pos = 7; pos > 1; pos--)
                            val3 = (val3 + (bb[pos])) / 256;
                        val3 = val3 + (bb[1]) - modb;
                        val1 = val3 / den + val1;
                    }
                    else if ((bb[1] > 63) && (bb[1] <= 191))
                    {
                        expe = (long)Math.Floor((double)(bb[1] / 16.0));
                        num2 = Math.Pow(2, (expe - 3));
                        val1 = Math.Pow(2, (expe + 1));
                        val1 = val1 + ((bb[1] - 16 * expe) * num2);
                        val1 = val1 + Math.Floor(num2 * bb[2] / 256.0);
                        modb = 0;
                        den = (long)Math.Pow(2, (double)(11 - Math.Floor((double)(bb[1] / 16.0))));
                        val3 = 0.0;
                        for (pos = 7; pos > 2; pos--)
                            val3 = (val3 + (bb[pos])) / 256;
                        val3 = val3 + (bb[2]) % den;
                        val1 = val3 / den + val1;
                    }
                    else if ((bb[1] > 191) && (bb[1] <= 255))
                    {
                        expe = (long)Math.Floor((double)(bb[1] / 16.0));
                        num = Math.Pow(2, (expe - 3));
                        val1 = Math.Pow(2, (expe + 1));
                        val1 = val1 + ((bb[1] - 16 * expe) * num);
                        val2 = bb[2] * Math.Pow(2, (expe - 11));
                        val1 = val1 + val2;
                        val2 = Math.Pow(2, (expe - 11)) * bb[3];
                        val2 = val1 + Math.Floor(val2 / 256);
                        val1 = val2;
                        den = (long)Math.Pow(2, (19 - Math.Floor((double)(bb[1] / 16.0))));
                        modb = den;
                        val3 = 0.0;
                        for (pos = 7; pos > 3; pos--)
                            val3 = (val3 + (bb[pos])) / 256;
                        val3 = val3 + (bb[3]) % den;
                        val1 = val3 / den + val1;
                    }
                    break;
                // E.g. bb[1] = 0 with zero tail bytes gives expe 0, val1 = 2^17 = 131072, num2 =
                // 32 and den = 8, and nothing more is added.
                case 65:
                    expe = (long)Math.Floor((double)(bb[1] / 16.0));
                    val1 = Math.Pow(2, (17 + expe));
                    val1 = val1 + ((bb[1] - 16 * expe) * Math.Pow(2, (13 + expe)));
                    val1 = val1 + (bb[2] * Math.Pow(2, (5 + expe)));
                    if (expe > 3)
                    {
                        num2 = Math.Pow(2, (-3 + expe));
                        val1 = val1 + (bb[3] * Math.Pow(2, (-3 + expe)));
                        val1 = val1 + Math.Floor(bb[4] * num2 / 256.0);
                    }
                    else
                    {
                        num2 = Math.Pow(2, (5 + expe));
                        val1 = val1 + Math.Floor(bb[3] * num2 / 256.0);
                    }
                    den = (long)(Math.Floor(256.0 / num2));
                    // For expe 12 or more num2 exceeds 256 and the floor gives 0, so den is raised
                    // to 1 to keep the division below defined.
                    if (den == 0)
                        den = 1;
                    modb = den;
                    val3 = 0.0;
                    for (pos = 7; pos > 4; pos--)
                        val3 = (val3 + (bb[pos])) / 256;
                    if (expe < 4)
                        val3 = (val3 + (bb[4])) / 256;
				    val3 = val3 + ((expe < 4) ? bb[3] : bb[4]) % den;
                    val1 = val3 / den + val1;
                    break;
                default:
                    val1 = 0;
                    break;
            }
            // The sign is applied last: a last field byte of 191 strips to 63, so the case-63
            // example returns -1.
            if (!isminus)
                finalval = val1;
            else 
                finalval = (-1 * val1);
            return (finalval);
        }
    }

}
