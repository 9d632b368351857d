/*
 * Exposes a core text reader as a System.IO.TextReader tied to an opened connection, built the
 * same way as OleDbStream. Dangerous_Create builds the wrapper and registers it. Peek and both
 * Read overloads take the life lock, forward to m_CoreTextReader and unlock only if the lock was
 * taken. Close and the controller's Resource__Deactivate both replace the core reader with the
 * closed instance and dispose the old one. Dispose is handed to the life manager, and
 * ComponentLife__Terminator nulls and disposes the core reader.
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
    /// Implements TextReader together with the controller and terminator interfaces on one object,
    /// so one instance is both registered with the connection and passed to the life manager.
    /// </summary>
    internal sealed class OleDbTextReader : TextReader, Core_IResourceController, Structure_IComponentLifeTerminator
    {
        /// <summary>
        /// Marks errors from this wrapper as coming from the text reader rather than the stream.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.OleDbTextReader;
        private Structure_ComponentLifeManager m_ComponentLifeManager;
        /// <summary>
        /// Holds the live core reader, then Core_TextReader_Closed.Instance after Close or
        /// deactivation, or null after disposal. It is changed only with Interlocked.Exchange.
        /// </summary>
        private Core_TextReader m_CoreTextReader;

        /// <summary>
        /// The constructor is private, so instances come only from Dangerous_Create.
        /// </summary>
        private OleDbTextReader(Core_TextReader CoreTextReader)
        {
            m_CoreTextReader = CoreTextReader;
        }

//  yavascript: #Region ".Members";

        internal static void  Dangerous_Create(Core_Connection__Opened CoreConnection2, Core_TextReader CoreTextReader, out OleDbTextReader  Result_TextReader)
        {
            
            // Set before the try so the out parameter is assigned and the catch sees null if
            // construction throws.
            Result_TextReader = null;
            
            //  yavascript: ExecBloc(..);
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Result_TextReader = new OleDbTextReader(CoreTextReader);
                // If registration throws, the catch disposes the new wrapper and rethrows.
                // Ownership of CoreTextReader passes to the wrapper from this point.
                Core_Connection__Opened.Dangerous__AddResource(CoreConnection2, Result_TextReader);
                
                //  yavascript: End();
                
            }
            catch
            {
                
                //  yavascript: DisposeObj(Result_TextReader);
                DisposeUtils.Exec(ref Result_TextReader);

                //  yavascript: End();
                throw;
            }
            
            //  yavascript: End();
        }

        /// <summary>
        /// Reads the field once, then reports false for null (disposed) or the closed instance
        /// (closed or deactivated), and true otherwise.
        /// </summary>
        bool Core_IResourceController.Resource__IsActive()
        {
            
            //  yavascript: Declare(TmpCoreResource = m_CoreTextReader);/*Temporary*/
            Core_TextReader TmpCoreResource = m_CoreTextReader;/*Temporary*/
            
            //  yavascript: SelectBloc(K(TmpCoreResource==NULL)) {
            if ((TmpCoreResource==null)) {
                
                //  yavascript: ReturnFalse();
                return false;

            } else if ((TmpCoreResource==Core_TextReader_Closed.Instance)) {
                
                //  yavascript: ReturnFalse();
                return false;

            } else {

                //  yavascript: ReturnTrue();
                return true;

            }
            
            //  yavascript: } End();
        }

        /// <summary>
        /// No critical data is given to the controller; the result is always null.
        /// </summary>
        IDisposable Core_IResourceController.Resource__GetCriticalData()
        {
            
            //  yavascript: ReturnNull();
            return null;
        }

        /// <summary>
        /// Uses TryLock, so when the lock is not obtained the core reader stays in place and
        /// nothing is disposed. Otherwise it runs the same swap as Close.
        /// </summary>
        void Core_IResourceController.Resource__Deactivate()
        {
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                m_ComponentLifeManager.TryLock(this, ref LockTaken);
                if ((LockTaken))
                {
                    
                //  yavascript: Call(Implementation__Deactivate(K(bool.TrueValue)));
                Implementation__Deactivate(true);
                }

                            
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

//  yavascript: #Region ".Members.Implementation.TextReader";

        public override void Close()
        {
            // Close waits on Lock rather than TryLock and deactivates instead of disposing. The
            // core reader is swapped for the closed instance, but base.Close and Dispose are not
            // called, so later calls are forwarded to the closed reader rather than the old one.
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"Close\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "Close");

                //  yavascript: Call(Implementation__Deactivate(K(bool.FalseValue)));
                Implementation__Deactivate(false);
                            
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
        /// The core's value is passed through; under TextReader's convention, -1 means no character
        /// is available.
        /// </summary>
        public override int Peek()
        {
            // Result is returned only after the finally has released the lock.
            int Result;
            bool LockTaken;

            //  yavascript: Declare(LockTaken = bool.FalseValue);
            LockTaken = false;

            //  yavascript: Try();
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

                //  yavascript: Call(m_ComponentLifeManager.Lock(this, LockTaken, K("\"Peek\"")));
                m_ComponentLifeManager.Lock(this, ref LockTaken, "Peek");

                //  yavascript: Assign(Result = Implementation__Peek());
                Result = Implementation__Peek();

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
        /// Reads one character from the core under the lock; -1 from the core is returned
        /// unchanged.
        /// </summary>
        public override int Read()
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

                //  yavascript: Assign(Result = Implementation__Read());
                Result = Implementation__Read();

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
        /// Both Read overloads lock under the same name "Read", so the life manager sees one name
        /// for either overload. buffer, offset and count reach the core unchecked.
        /// </summary>
        public override int Read(char[] buffer, int offset, int count)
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

//  yavascript: #EndRegion;

        protected override void Dispose(bool disposing)
        {
            
            //  yavascript: Call(m_ComponentLifeManager.Dispose(this,disposing));
            m_ComponentLifeManager.Dispose(this, disposing);
        }

        /// <summary>
        /// Raises the disposed-object error for ExecMethodName with this class's c_ErrSrcID.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
        {
            
            //  yavascript: Call(ThrowSysError.object_was_disposed__cant_exec_method(c_ErrSrcID, ExecMethodName));
            ThrowSysError.object_was_disposed__cant_exec_method(c_ErrSrcID, ExecMethodName);
        }

        /// <summary>
        /// When disposing, the core reader, live or closed, is swapped for null and disposed. When
        /// disposing is false, it is left alone.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
        {
            
            //  yavascript: If (disposing) {
            if (disposing) {
                    
                //  yavascript: Call(DisposeObj(Interlocked.Exchange(ref m_CoreTextReader, NULL)));
                DisposeUtils.Exec(Interlocked.Exchange(ref m_CoreTextReader, null));
            }

            // TextReader's own disposal runs in both cases, after the core reader has been taken
            // out.
            base.Dispose(disposing);

            //  yavascript: End();
        }

        /// <summary>
        /// Atomically installs the closed instance and disposes the reader it replaced. Called from
        /// both Close and Resource__Deactivate.
        /// </summary>
        private void Implementation__Deactivate(bool DeactivateOnly)
        {

            //  yavascript: Call(DisposeObj(Interlocked.Exchange(ref m_CoreTextReader, Core_TextReader_Closed.Instance)));
            DisposeUtils.Exec(Interlocked.Exchange(ref m_CoreTextReader, Core_TextReader_Closed.Instance));
                    
            //  yavascript: End();
        }

        /// <summary>
        /// Called only while the lock is held; reads m_CoreTextReader directly without a null
        /// check.
        /// </summary>
        private int Implementation__Peek()
        {
            
            //  yavascript: ReturnFast(m_CoreTextReader.Peek());
            return m_CoreTextReader.Peek();
        }

        private int Implementation__Read()
        {
            
            //  yavascript: ReturnFast(m_CoreTextReader.Read());
            return m_CoreTextReader.Read();
        }

        /// <summary>
        /// Returns the core's count of characters read, unchanged.
        /// </summary>
        private int Implementation__Read(char[] buffer, int offset, int count)
        {
            
            //  yavascript: ReturnFast(m_CoreTextReader.Read(buffer,offset,count));
            return m_CoreTextReader.Read(buffer, offset, count);
        }
    }
}
