/*
 * Exposes a core stream as a System.IO.Stream whose lifetime is tied to an opened connection.
 * Dangerous_Create builds the wrapper and registers it with the connection. Each Stream member
 * takes the life-manager lock under its own name, forwards to a matching Implementation__ method
 * that calls the same operation on m_CoreStream, and releases the lock in a finally block only if
 * it was acquired. Through Core_IResourceController the wrapper reports whether it is active and
 * can be deactivated, which swaps in the closed core stream. Dispose is handed to the life
 * manager, and ComponentLife__Terminator nulls and disposes the core stream.
 */
namespace fendevio.data.oledb
{
    using fendevio.lib.structure;
    using System;
    using System.ComponentModel.Design;
    using System.Data.Common;
    using System.Data.OleDb;
    using fendevio.data.oledb.core;
    using fendevio.data.oledb.structure;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Security;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Transactions;

    /// <summary>
    /// One object implements the stream members, the resource-controller callbacks and the
    /// life-terminator callbacks, so the instance registered with the connection is the same one
    /// passed to the life manager as this.
    /// </summary>
    internal sealed class OleDbStream : Stream, Core_IResourceController, Structure_IComponentLifeTerminator
    {
        /// <summary>
        /// Error source passed with the disposed-object error, so the error names this wrapper
        /// rather than OleDbTextReader.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.OleDbStream;
        /// <summary>
        /// Holds the life-cycle lock. Every public member takes it with Lock, Resource__Deactivate
        /// takes it with TryLock, and Dispose is delegated to it.
        /// </summary>
        private Structure_ComponentLifeManager m_ComponentLifeManager;
        /// <summary>
        /// Holds the live core stream, then Core_Stream_Closed.Instance after deactivation, or null
        /// after disposal. It is changed only with Interlocked.Exchange, so each replaced value is
        /// handed to exactly one caller, which disposes it.
        /// </summary>
        private Core_Stream m_CoreStream;

        /// <summary>
        /// The constructor is private, so instances come only from Dangerous_Create, which also
        /// registers them with a connection.
        /// </summary>
        private OleDbStream(Core_Stream CoreStream)
        {
            m_CoreStream = CoreStream;
        }



        /// <summary>
        /// Ownership of CoreStream passes to the wrapper here. From then on, deactivating or
        /// disposing the wrapper disposes the core stream.
        /// </summary>
        internal static void  Dangerous_Create(Core_Connection__Opened CoreConnection2, Core_Stream CoreStream, out OleDbStream  Result_Stream)
        {
            
            // Assigned before the try so the out parameter is always set, and so the catch block
            // sees null if construction throws.
            Result_Stream = null;
            
            //  yavascript: ExecBloc(..);
            RuntimeHelpers.PrepareConstrainedRegions();
            // PrepareConstrainedRegions prepares the catch block ahead of time so the cleanup can
            // still run under resource pressure such as out-of-memory.
            try
            {
                Result_Stream = new OleDbStream(CoreStream);
                // If registration throws, the catch disposes the new wrapper and rethrows, so no
                // unregistered wrapper reaches the caller.
                Core_Connection__Opened.Dangerous__AddResource(CoreConnection2, Result_Stream);
                
                //  yavascript: End();
                
            }
            catch
            {
                
                //  yavascript: DisposeObj(Result_Stream);
                DisposeUtils.Exec(ref Result_Stream);

                //  yavascript: End();
                throw;
            }
            
            //  yavascript: End();
        }

        /// <summary>
        /// Returns false when the core stream is null (after disposal) or is the closed instance
        /// (after deactivation); any other value counts as active. The field is read once into a
        /// local so both comparisons test the same value even if another thread exchanges it in
        /// between.
        /// </summary>
        bool Core_IResourceController.Resource__IsActive()
        {
            
            //  yavascript: Declare(TmpCoreResource = m_CoreStream);/*Temporary*/
            Core_Stream TmpCoreResource = m_CoreStream;/*Temporary*/
            
            //  yavascript: SelectBloc(K(TmpCoreResource==NULL)) {
            if ((TmpCoreResource==null)) {
                
                //  yavascript: ReturnFalse();
                return false;

            } else if ((TmpCoreResource==Core_Stream_Closed.Instance)) {
                
                //  yavascript: ReturnFalse();
                return false;

            } else {

                //  yavascript: ReturnTrue();
                return true;

            }
            
            //  yavascript: } End();
        }

        /// <summary>
        /// This wrapper gives no critical data to the controller; null is returned in every state.
        /// </summary>
        IDisposable Core_IResourceController.Resource__GetCriticalData()
        {
            
            //  yavascript: ReturnNull();
            return null;
        }

        /// <summary>
        /// Deactivation requested through the controller interface. Unlike the public members it
        /// uses TryLock, so if LockTaken stays false, Implementation__Deactivate is skipped and the
        /// core stream is left in place.
        /// </summary>
        void Core_IResourceController.Resource__Deactivate()
        {
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            // LockTaken is passed by ref so it becomes true only once the lock is held. The
            // finally then unlocks only in that case, so an exception raised before acquisition
            // never releases a lock that was not taken.
            try
            {

                m_ComponentLifeManager.TryLock(this, ref LockTaken);
                // true is passed here, while OleDbTextReader.Close passes false; both run the same
                // swap.
                if ((LockTaken))
                {
                    
                //  yavascript: Call(Implementation__Deactivate(K(bool.TrueValue)));
                Implementation__Deactivate(true);
                }

                            
                //  yavascript: End();
                
            }
            finally
            {
                // The unlock is guarded, as in every locked member, so a failed TryLock leaves the
                // lock untouched.
                if (LockTaken)
                {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                //  yavascript: End();
                }
            }

            //  yavascript: End();
        }

        /// <summary>
        /// Like every public member below, this takes the lock under its runtime accessor name,
        /// forwards to an Implementation__ method and returns only after the lock is released.
        /// Nothing is cached in the wrapper.
        /// </summary>
        public override bool CanRead
        {
            get
            {
                // Result is assigned inside the try and returned after the finally, so the caller
                // gets it only once UnLock has run. If the forwarded call throws, the exception
                // propagates after the unlock.
                bool Result;
                bool LockTaken;

                //  yavascript: Declare(LockTaken = bool.FalseValue);
                LockTaken = false;

                //  yavascript: Try();
                RuntimeHelpers.PrepareConstrainedRegions();
                // "get_CanRead" is the compiler name of the getter, the same form of name that
                // ComponentLife__ThrowObjectDisposed receives as ExecMethodName.
                try
                {

                    //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"get_CanRead\"")));
                    m_ComponentLifeManager.Lock(this, ref LockTaken, "get_CanRead");

                    //  yavascript: Assign(Result = Implementation__get_CanRead());
                    Result = Implementation__get_CanRead();

                    //  yavascript: End();

                }
                finally
                {
                    if (LockTaken)
                    {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                        //  yavascript: End();
                    }
                }

                //  yavascript: Call(ReturnFastRef(Result));
                return Result;
            }
        }

        /// <summary>
        /// Same locked forwarding as CanRead. After deactivation the answer comes from the closed
        /// instance, not from the original stream.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                bool Result;
                bool LockTaken;

                //  yavascript: Declare(LockTaken = bool.FalseValue);
                LockTaken = false;

                //  yavascript: Try();
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {

                    //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"get_CanWrite\"")));
                    m_ComponentLifeManager.Lock(this, ref LockTaken, "get_CanWrite");

                    //  yavascript: Assign(Result = Implementation__get_CanWrite());
                    Result = Implementation__get_CanWrite();

                    //  yavascript: End();

                }
                finally
                {
                    if (LockTaken)
                    {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                        //  yavascript: End();
                    }
                }

                //  yavascript: Call(ReturnFastRef(Result));
                return Result;
            }
        }

        /// <summary>
        /// Same locked forwarding as CanRead, asking the core stream whether it can seek.
        /// </summary>
        public override bool CanSeek
        {
            get
            {
                bool Result;
                bool LockTaken;

                //  yavascript: Declare(LockTaken = bool.FalseValue);
                LockTaken = false;

                //  yavascript: Try();
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {

                    //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"get_CanSeek\"")));
                    m_ComponentLifeManager.Lock(this, ref LockTaken, "get_CanSeek");

                    //  yavascript: Assign(Result = Implementation__get_CanSeek());
                    Result = Implementation__get_CanSeek();

                    //  yavascript: End();

                }
                finally
                {
                    if (LockTaken)
                    {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                        //  yavascript: End();
                    }
                }

                //  yavascript: Call(ReturnFastRef(Result));
                return Result;
            }
        }

        /// <summary>
        /// Each read asks the core stream again under the lock, so the value follows any SetLength
        /// or Write made through this wrapper.
        /// </summary>
        public override long Length
        {
            get
            {
                long Result;
                bool LockTaken;

                //  yavascript: Declare(LockTaken = bool.FalseValue);
                LockTaken = false;

                //  yavascript: Try();
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {

                    //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"get_Length\"")));
                    m_ComponentLifeManager.Lock(this, ref LockTaken, "get_Length");

                    //  yavascript: Assign(Result = Implementation__get_Length());
                    Result = Implementation__get_Length();

                    //  yavascript: End();

                }
                finally
                {
                    if (LockTaken)
                    {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                        //  yavascript: End();
                    }
                }

                //  yavascript: Call(ReturnFastRef(Result));
                return Result;
            }
        }

        /// <summary>
        /// The getter and the setter each take the lock separately, so reading Position and then
        /// setting it is not one locked step; another locked call can run between them.
        /// </summary>
        public override long Position
        {
            get
            {
                long Result;
                bool LockTaken;

                //  yavascript: Declare(LockTaken = bool.FalseValue);
                LockTaken = false;

                //  yavascript: Try();
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {

                    //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"get_Position\"")));
                    m_ComponentLifeManager.Lock(this, ref LockTaken, "get_Position");

                    //  yavascript: Assign(Result = Implementation__get_Position());
                    Result = Implementation__get_Position();

                    //  yavascript: End();

                }
                finally
                {
                    if (LockTaken)
                    {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                        //  yavascript: End();
                    }
                }

                //  yavascript: Call(ReturnFastRef(Result));
                return Result;
            }
            // The wrapper does no range check; value goes to the core's SetPosition as given.
            set
            {
                bool LockTaken;

                //  yavascript: Declare(LockTaken = bool.FalseValue);
                LockTaken = false;

                //  yavascript: Try();
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {

                    //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"set_Position\"")));
                    m_ComponentLifeManager.Lock(this, ref LockTaken, "set_Position");

                    //  yavascript: Call(Implementation__set_Position(value));
                    Implementation__set_Position(value);
                    
                    //  yavascript: End();
                    
                }
                finally
                {
                    if (LockTaken)
                    {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                        //  yavascript: End();
                    }
                }

                //  yavascript: End();
            }
        }

        /// <summary>
        /// Forwarded under the lock with the name "Flush"; what flushing does is left to the core
        /// stream.
        /// </summary>
        public override void Flush()
        {
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"Flush\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "Flush");

                //  yavascript: Call(Implementation__Flush());
                Implementation__Flush();
                            
                //  yavascript: End();
                
            }
            finally
            {
                if (LockTaken)
                {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                    //  yavascript: End();
                }
            }

            //  yavascript: End();
        }

        /// <summary>
        /// offset and origin are passed through unchanged, and the position the core reports is
        /// returned. For example, Seek(-4, SeekOrigin.End) reaches the core as (-4, End), and the
        /// core's resulting position is returned.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            long Result;
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"Seek\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "Seek");

                //  yavascript: Assign(Result = Implementation__Seek(offset,origin));
                Result = Implementation__Seek(offset, origin);

                //  yavascript: End();

            }
            finally
            {
                if (LockTaken)
                {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                    //  yavascript: End();
                }
            }

            //  yavascript: Call(ReturnFastRef(Result));
            return Result;
        }

        /// <summary>
        /// value is not checked here; a negative or oversized length reaches the core's SetLength
        /// as given.
        /// </summary>
        public override void SetLength(long value)
        {
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"SetLength\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "SetLength");

                //  yavascript: Call(Implementation__SetLength(value));
                Implementation__SetLength(value);
                            
                //  yavascript: End();
                
            }
            finally
            {
                if (LockTaken)
                {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                    //  yavascript: End();
                }
            }

            //  yavascript: End();
        }

        /// <summary>
        /// buffer, offset and count are not validated by the wrapper and go to the core's Write
        /// unchanged, so any argument checks happen there.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"Write\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "Write");

                //  yavascript: Call(Implementation__Write(buffer,offset,count));
                Implementation__Write(buffer, offset, count);
                            
                //  yavascript: End();
                
            }
            finally
            {
                if (LockTaken)
                {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                    //  yavascript: End();
                }
            }

            //  yavascript: End();
        }

        /// <summary>
        /// Single-byte write, forwarded under the lock with its own name "WriteByte".
        /// </summary>
        public override void WriteByte(byte value)
        {
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"WriteByte\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "WriteByte");

                //  yavascript: Call(Implementation__WriteByte(value));
                Implementation__WriteByte(value);
                            
                //  yavascript: End();
                
            }
            finally
            {
                if (LockTaken)
                {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                    //  yavascript: End();
                }
            }

            //  yavascript: End();
        }

        /// <summary>
        /// The core's byte count is returned unchanged. Under the Stream contract it lies between 0
        /// and count, and 0 means end of stream.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int Result;
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"Read\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "Read");

                //  yavascript: Assign(Result = Implementation__Read(buffer,offset,count));
                Result = Implementation__Read(buffer, offset, count);

                //  yavascript: End();

            }
            finally
            {
                if (LockTaken)
                {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                    //  yavascript: End();
                }
            }

            //  yavascript: Call(ReturnFastRef(Result));
            return Result;
        }

        /// <summary>
        /// The core's value is returned as is. By Stream convention, -1 marks end of stream and any
        /// other value is a byte from 0 to 255.
        /// </summary>
        public override int ReadByte()
        {
            int Result;
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"ReadByte\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "ReadByte");

                //  yavascript: Assign(Result = Implementation__ReadByte());
                Result = Implementation__ReadByte();

                //  yavascript: End();

            }
            finally
            {
                if (LockTaken)
                {
                    
                //  yavascript: Call(m_ComponentLifeManager.UnLock(this));
                m_ComponentLifeManager.UnLock(this);

                    //  yavascript: End();
                }
            }

            //  yavascript: Call(ReturnFastRef(Result));
            return Result;
        }

        /// <summary>
        /// Disposal goes to the life manager together with this object. Cleanup, including the call
        /// to base.Dispose, lives in ComponentLife__Terminator, so this override does not call
        /// base.Dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            
            //  yavascript: Call(m_ComponentLifeManager.Dispose(this,disposing));
            m_ComponentLifeManager.Dispose(this, disposing);
        }

        /// <summary>
        /// Raises the disposed-object error for ExecMethodName with c_ErrSrcID as its source.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
        {
            
            //  yavascript: Call(ThrowSysError.object_was_disposed__cant_exec_method(c_ErrSrcID, ExecMethodName));
            ThrowSysError.object_was_disposed__cant_exec_method(c_ErrSrcID, ExecMethodName);
        }

        /// <summary>
        /// When disposing, the core stream, whether live or the closed instance, is swapped for
        /// null and the old value is disposed. When disposing is false, the core stream is left
        /// alone.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
        {
            
            //  yavascript: If (disposing) {
            if (disposing) {
                    
                //  yavascript: Call(DisposeObj(Interlocked.Exchange(ref m_CoreStream, NULL)));
                DisposeUtils.Exec(Interlocked.Exchange(ref m_CoreStream, null));
            }

            // Runs in both cases, after the core stream has been taken out, so Stream's own
            // disposal comes last.
            base.Dispose(disposing);

        //  yavascript: End();
        }

        /// <summary>
        /// Swaps in the closed instance atomically and disposes the stream it replaced. Afterwards
        /// every Implementation__ method forwards to Core_Stream_Closed.Instance, and
        /// Resource__IsActive reports false.
        /// </summary>
        private void Implementation__Deactivate(bool DeactivateOnly)
        {

            //  yavascript: Call(DisposeObj(Interlocked.Exchange(ref m_CoreStream, Core_Stream_Closed.Instance)));
            DisposeUtils.Exec(Interlocked.Exchange(ref m_CoreStream, Core_Stream_Closed.Instance));
                    
            //  yavascript: End();
        }

        /// <summary>
        /// Like each Implementation__ method, this is called only from inside a locked member and
        /// reads m_CoreStream directly without a null check.
        /// </summary>
        private bool Implementation__get_CanRead()
        {
            
            //  yavascript: ReturnFast(m_CoreStream.CanRead());
            return m_CoreStream.CanRead();
        }

        private bool Implementation__get_CanWrite()
        {
            
            //  yavascript: ReturnFast(m_CoreStream.CanWrite());
            return m_CoreStream.CanWrite();
        }

        private bool Implementation__get_CanSeek()
        {
            
            //  yavascript: ReturnFast(m_CoreStream.CanSeek());
            return m_CoreStream.CanSeek();
        }

        /// <summary>
        /// The length comes from GetLength on the core, which has methods in place of the Stream
        /// properties.
        /// </summary>
        private long Implementation__get_Length()
        {
            
            //  yavascript: ReturnFast(m_CoreStream.GetLength());
            return m_CoreStream.GetLength();
        }

        /// <summary>
        /// Runs under the "SetLength" lock; value is forwarded unchanged.
        /// </summary>
        private void Implementation__SetLength(long value)
        {

            //  yavascript: Call(m_CoreStream.SetLength(value));
            m_CoreStream.SetLength(value);
                    
            //  yavascript: End();
        }

        /// <summary>
        /// Position is read with GetPosition on the core.
        /// </summary>
        private long Implementation__get_Position()
        {
            
            //  yavascript: ReturnFast(m_CoreStream.GetPosition());
            return m_CoreStream.GetPosition();
        }

        /// <summary>
        /// Position is written with SetPosition on the core, with value unchanged.
        /// </summary>
        private void Implementation__set_Position(long value)
        {

            //  yavascript: Call(m_CoreStream.SetPosition(value));
            m_CoreStream.SetPosition(value);
                    
            //  yavascript: End();
        }

        private void Implementation__Flush()
        {

            //  yavascript: Call(m_CoreStream.Flush());
            m_CoreStream.Flush();
                    
            //  yavascript: End();
        }

        /// <summary>
        /// The return value is the core's new position, passed back through Seek unchanged.
        /// </summary>
        private long Implementation__Seek(long offset, SeekOrigin origin)
        {
            
            //  yavascript: ReturnFast(m_CoreStream.Seek(offset,origin));
            return m_CoreStream.Seek(offset, origin);
        }

        private void Implementation__Write(byte[] buffer, int offset, int count)
        {

            //  yavascript: Call(m_CoreStream.Write(buffer,offset,count));
            m_CoreStream.Write(buffer, offset, count);
                    
            //  yavascript: End();
        }

        private void Implementation__WriteByte(byte value)
        {

            //  yavascript: Call(m_CoreStream.WriteByte(value));
            m_CoreStream.WriteByte(value);
                    
            //  yavascript: End();
        }

        /// <summary>
        /// Returns the core's count directly; the wrapper does not adjust it.
        /// </summary>
        private int Implementation__Read(byte[] buffer, int offset, int count)
        {
            
            //  yavascript: ReturnFast(m_CoreStream.Read(buffer,offset,count));
            return m_CoreStream.Read(buffer, offset, count);
        }

        /// <summary>
        /// Returns the core's int result directly, including -1.
        /// </summary>
        private int Implementation__ReadByte()
        {
            
            //  yavascript: ReturnFast(m_CoreStream.ReadByte());
            return m_CoreStream.ReadByte();
        }
    }
}
