/*
 * Wraps an OLE DB local transaction from start to end. Create maps the .NET isolation level,
 * starts the transaction on the session and gets its transaction object into a
 * Core_TransactionNode. It then registers itself with the opened core connection so that closing
 * the connection deactivates it. Commit and Rollback run under the shared Core_MTGuard lock, call
 * the node and then detach. Every ending path (Commit, Rollback, Dispose, connection close, failed
 * creation) goes through Helper__Detach. An interlocked flag makes it run once: it clears the
 * connection references and disposes the node and the session pointer, after which members that
 * call Helper__CheckAlive throw.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Threading;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core;

namespace fendevio.data.oledb
{
    /// <summary>
    /// A local transaction of an OLE DB session (ITransactionLocal). It is started on creation and
    /// ends with Commit, Rollback, Dispose or the close of its connection; after that it is
    /// detached and every method but Dispose fails.
    /// </summary>
    public sealed class OleDbTransaction : DbTransaction, Core_IResourceController
    {
        /// <summary>
        /// Error source passed with every error raised here.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.OleDbTransaction;

        // oledb.h ISOLATIONLEVEL_*
        private const int c_ISOLATIONLEVEL_UNSPECIFIED = -1;
        private const int c_ISOLATIONLEVEL_CHAOS = 0x00000010;
        private const int c_ISOLATIONLEVEL_READUNCOMMITTED = 0x00000100;
        private const int c_ISOLATIONLEVEL_READCOMMITTED = 0x00001000;
        private const int c_ISOLATIONLEVEL_REPEATABLEREAD = 0x00010000;
        private const int c_ISOLATIONLEVEL_SERIALIZABLE = 0x00100000;
        private const int c_ISOLATIONLEVEL_SNAPSHOT = 0x01000000;

        /// <summary>
        /// The enclosing transaction given to Create; it is readonly and Helper__Detach does not
        /// clear it, so Dangerous__GetParent still returns it after the transaction has ended.
        /// </summary>
        private readonly OleDbTransaction m_Parent;
        private readonly IsolationLevel m_IsolationLevel;
        /// <summary>
        /// Lock object passed in by the caller; Commit, Rollback and Dispose take it, and Dispose
        /// also copes with it being null.
        /// </summary>
        private readonly Core_MTGuard m_Guard;
        /// <summary>
        /// Cleared by Helper__Detach, so Connection returns null once the transaction has ended.
        /// </summary>
        private OleDbConnection m_Connection;
        private Core_Connection__Opened m_CoreConnection;
        private IComApiProvider m_ComApiProvider;
        /// <summary>
        /// This object's own clone of the session pointer, released by Helper__Detach.
        /// </summary>
        private ITransactionLocal m_spSession;
        /// <summary>
        /// Set only after Create has the transaction object; Commit and Rollback reach it only
        /// after Helper__CheckAlive.
        /// </summary>
        private Core_TransactionNode m_spNode;
        /// <summary>
        /// 0 while live, 1 once detached; written only by Interlocked.Exchange and read by
        /// IsDetached with Volatile.Read.
        /// </summary>
        private int m_IsDetached;

        /// <summary>
        /// Only stores the arguments; the transaction itself is started in Create.
        /// </summary>
        private OleDbTransaction(OleDbConnection ownerConnection, OleDbTransaction parent,
            Core_Connection__Opened coreConnection, IComApiProvider comApiProvider, Core_MTGuard guard,
            IsolationLevel isoLevel)
        {
            m_Connection = ownerConnection;
            m_Parent = parent;
            m_CoreConnection = coreConnection;
            m_ComApiProvider = comApiProvider;
            m_Guard = guard;
            m_IsolationLevel = isoLevel;
        }

        /// <summary>
        /// Starts a local transaction on the session and gets its ITransaction object from
        /// ITransactionObject; the session pointers are cloned, the caller keeps its own.
        /// </summary>
        internal static OleDbTransaction Create(OleDbConnection ownerConnection, OleDbTransaction parent,
            Core_Connection__Opened coreConnection, IComApiProvider comApiProvider, Core_MTGuard guard,
            ITransactionLocal spITransactionLocal, ITransactionObject spITransactionObject,
            IsolationLevel isoLevel)
        {
            // Mapped first, so an undefined level throws before any object is built or COM call is
            // made.
            int oledbIsoLevel = Helper__MapIsolationLevel(isoLevel);

            OleDbTransaction tr = new OleDbTransaction(ownerConnection, parent, coreConnection, comApiProvider, guard, isoLevel);

            try
            {
                // The clone is taken before the transaction starts, so the outer catch's
                // Helper__Detach releases it if any later step fails.
                tr.m_spSession = spITransactionLocal.ClonePointer();

                uint transactionLevel;
                bool wasActivated = false;

                // StartTransaction returns the level number used below to get the transaction
                // object, and sets wasActivated, which the inner catch reads.
                using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
                {
                    spITransactionLocal.StartTransaction(call_ctx, oledbIsoLevel, 0u, out transactionLevel, ref wasActivated);

                    // Throws on a failed result; no transaction is active yet, so only the outer
                    // catch runs.
                    OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection, c_ErrSrcID,
                        ErrMessageID.tr_err__failed_to_start_tr_1);
                }

                try
                {
                    using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
                    using (t_com_ptr spUnkTransaction = spITransactionObject.GetTransactionObject(call_ctx, transactionLevel))
                    {
                        OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection, c_ErrSrcID,
                            ErrMessageID.tr_err__failed_to_get_tr_object_1);

                        // A null or invalid pointer is a failure even when the call succeeded; the
                        // level and the call's result code go into the message.
                        if (spUnkTransaction == null || spUnkTransaction.IsInvalid)
                        {
                            new OleDbException(HResultCode.E_FAIL, c_ErrSrcID, ErrMessageID.tr_err__failed_to_get_tr_object__got_null_ptr_2)
                                .push(transactionLevel).push(call_ctx.ResultErrorCode).raise();
                        }

                        // From here the node carries the transaction; it is marked active, and
                        // Commit reads that state to decide whether to detach.
                        tr.m_spNode = Core_TransactionNode.Connect(comApiProvider, spUnkTransaction);
                        tr.m_spNode.SetActiveState();
                    }
                }
                catch
                {
                    // the started transaction is not reachable through a node: abort it on the session
                    if (wasActivated)
                    {
                        using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
                        {
                            // The abort's result is not checked; the original exception is
                            // rethrown either way.
                            spITransactionLocal.Abort(call_ctx, false, false);
                        }
                    }
                    throw;
                }

                // closing the connection deactivates (aborts) the transaction
                coreConnection.Dangerous__AddResource(tr);
            }
            catch
            {
                // Helper__Detach releases the session clone and any node, and marks the object as
                // ended before the exception goes on.
                tr.Helper__Detach();
                throw;
            }

            return tr;
        }

        #region public
        /// <summary>
        /// Not checked for liveness; it returns null after detach.
        /// </summary>
        public new OleDbConnection Connection
        {
            get { return m_Connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_Connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get
            {
                // Returns the .NET value passed to Create, not the mapped OLE DB code.
                Helper__CheckAlive("IsolationLevel");
                return m_IsolationLevel;
            }
        }

        public override void Commit()
        {
            lock (m_Guard)
            {
                // The check sits inside the lock, so a concurrent Rollback or Dispose cannot
                // detach between it and the node call.
                Helper__CheckAlive("Commit");

                try
                {
                    using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
                    {
                        m_spNode.Commit(call_ctx, false);

                        // The isolation level and data source go into the error text; the finally
                        // below still runs when this throws.
                        OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, m_Connection, c_ErrSrcID,
                            ErrMessageID.tr_err__commit__by_reason_3, m_IsolationLevel, Helper__GetConnectionText());
                    }
                }
                finally
                {
                    // the node knows whether the transaction still lives after a failure
                    if (!m_spNode.IsActive)
                        Helper__Detach();
                }
            }
        }

        public override void Rollback()
        {
            lock (m_Guard)
            {
                // Unlike Commit, the finally detaches on every outcome, so even a failed Rollback
                // leaves the transaction ended.
                Helper__CheckAlive("Rollback");

                try
                {
                    using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
                    {
                        m_spNode.Abort(call_ctx, false, false);

                        OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, m_Connection, c_ErrSrcID,
                            ErrMessageID.tr_err__rollback__by_reason_3, m_IsolationLevel, Helper__GetConnectionText());
                    }
                }
                finally
                {
                    Helper__Detach();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose does nothing more, because Helper__Detach returns early once the
            // flag is set.
            if (disposing)
            {
                // a live transaction is rolled back: releasing an active node aborts it
                if (m_Guard != null)
                {
                    lock (m_Guard)
                    {
                        Helper__Detach();
                    }
                }
                else
                {
                    Helper__Detach();
                }
            }

            base.Dispose(disposing);
        }
        #endregion public

        #region internal
        /// <summary>
        /// True once the transaction has ended (or its connection was closed).
        /// </summary>
        internal bool IsDetached
        {
            // Volatile.Read lets a detach made on another thread be seen without taking the guard.
            get { return Volatile.Read(ref m_IsDetached) != 0; }
        }

        /// <summary>
        /// The session the transaction runs on; commands of the transaction are created on it.
        /// </summary>
        internal t_com_ptr_wrapper Dangerous__GetSessionPtr()
        {
            // The returned pointer is the transaction's own clone, which Helper__Detach disposes.
            Helper__CheckAlive("Dangerous__GetSessionPtr");
            return m_spSession;
        }

        internal Core_Connection__Opened Dangerous__GetParentCoreConnection()
        {
            Helper__CheckAlive("Dangerous__GetParentCoreConnection");
            return m_CoreConnection;
        }

        /// <summary>
        /// Not checked for liveness, so it works after the transaction has ended.
        /// </summary>
        internal OleDbTransaction Dangerous__GetParent()
        {
            return m_Parent;
        }
        #endregion internal

        #region Core_IResourceController
        bool Core_IResourceController.Resource__IsActive()
        {
            // The core connection treats the transaction as an active resource until it is
            // detached.
            return !IsDetached;
        }

        IDisposable Core_IResourceController.Resource__GetCriticalData()
        {
            // No data is handed over; the transaction has nothing for the connection to keep.
            return null;
        }

        void Core_IResourceController.Resource__Deactivate()
        {
            // Called when the connection closes; it runs the same detach as Dispose but without
            // taking the guard.
            Helper__Detach();
        }
        #endregion Core_IResourceController

        #region helpers
        /// <summary>
        /// Each IsolationLevel member maps to one ISOLATIONLEVEL_* constant; for example,
        /// ReadCommitted gives 0x00001000 and Unspecified gives -1.
        /// </summary>
        private static int Helper__MapIsolationLevel(IsolationLevel isoLevel)
        {
            switch (isoLevel)
            {
                case IsolationLevel.Unspecified: return c_ISOLATIONLEVEL_UNSPECIFIED;
                case IsolationLevel.Chaos: return c_ISOLATIONLEVEL_CHAOS;
                case IsolationLevel.ReadUncommitted: return c_ISOLATIONLEVEL_READUNCOMMITTED;
                case IsolationLevel.ReadCommitted: return c_ISOLATIONLEVEL_READCOMMITTED;
                case IsolationLevel.RepeatableRead: return c_ISOLATIONLEVEL_REPEATABLEREAD;
                case IsolationLevel.Serializable: return c_ISOLATIONLEVEL_SERIALIZABLE;
                case IsolationLevel.Snapshot: return c_ISOLATIONLEVEL_SNAPSHOT;
            }

            // not a member of IsolationLevel: reported with the range of the enum's values
            ThrowSysError.argument_out_of_range(c_ErrSrcID, "BeginTransaction", "isolationLevel",
                (int)isoLevel, (int)IsolationLevel.Unspecified, (int)IsolationLevel.Snapshot);
            // The throw helper is followed by this return only so that every path of the method
            // has a value.
            return c_ISOLATIONLEVEL_UNSPECIFIED;
        }

        /// <summary>
        /// Data source for error messages; null once the connection reference has been cleared.
        /// </summary>
        private string Helper__GetConnectionText()
        {
            OleDbConnection cn = m_Connection;
            return cn == null ? null : cn.DataSource;
        }

        private void Helper__CheckAlive(string methodName)
        {
            if (IsDetached)
            {
                // The error names the calling member, passed in as methodName.
                ThrowSysError.invalid_operation(c_ErrSrcID, ErrMessageID.common_err__cant_exec_method__trans_was_completed__1, methodName);
            }
        }

        private void Helper__Detach()
        {
            // The first caller wins the exchange; any later or concurrent caller returns here, so
            // the pointers are disposed only once.
            if (Interlocked.Exchange(ref m_IsDetached, 1) != 0)
                return;

            // Each pointer is swapped out before it is disposed, so the fields are already null
            // while the node and session are being released.
            Core_TransactionNode spNode = Interlocked.Exchange(ref m_spNode, null);
            ITransactionLocal spSession = Interlocked.Exchange(ref m_spSession, null);

            m_Connection = null;
            m_CoreConnection = null;

            // The node is disposed before the session pointer; per the comment in Dispose,
            // releasing an active node aborts its transaction.
            DisposeUtils.Exec(spNode);
            DisposeUtils.Exec(spSession);
        }
        #endregion helpers
    }
}
