/*
 * Keeps the System.Transactions transaction a connection is enlisted in, together with a clone of
 * it. The clone is used for all comparisons and is the one handed out to callers. Create builds
 * the object and publishes it into the caller's field with Interlocked.Exchange. Each public
 * method runs under Structure_ComponentLifeManager: the two test methods use a non-blocking
 * TryLock and fall back to a default result when the lock is not taken, while GetClonedTransaction
 * uses the blocking Lock. Dispose goes through the same manager to ComponentLife__Terminator,
 * which clears both fields and disposes only the clone.
 */
using fendevio.data.oledb.structure;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Transactions;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_EnlistTransactionData
      : IDisposable
      , Structure_IComponentLifeTerminator
    {
        public enum tagTestResult
        {
            TestResult__CanEnlist,
            TestResult__Equal,
            TestResult__Err_AlreadyEnlisted,
        }

        private Core_EnlistTransactionData()
        {
        }

        #region static void Create(Transaction transaction, ref Core_EnlistTransactionData outData)
        /// <summary>
        /// If anything fails before the object is published, including Clone on a null transaction,
        /// the half-built object is disposed and the exception rethrown. An object already stored
        /// in outData is left to its new owner.
        /// </summary>
        public static void Create(Transaction transaction, ref Core_EnlistTransactionData outData)
        {
            Core_EnlistTransactionData ret = null;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // создаем объект;
                ret = new Core_EnlistTransactionData();

                ret.m_OriginalTransaction = transaction;

                ret.m_ClonedTransaction = transaction.Clone();

                // делает результат видимым
                Interlocked.Exchange(ref outData, ret);
            }
            catch
            {
                if (ret != null && !ReferenceEquals(outData, ret))
                {
                    ret.Dispose();
                }
                throw;
            }
        }
        #endregion

        #region methods: TestNewTransaction/IsOurTransaction/GetClonedTransaction
        /// <summary>
        /// When the lock cannot be taken without waiting, returns TestResult__CanEnlist without
        /// looking at the transactions.
        /// </summary>
        public tagTestResult TestNewTransaction(Transaction transaction)
        {
            // результат
            tagTestResult ret = tagTestResult.TestResult__CanEnlist;

            // блокировка
            bool m_cm_locked = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // без задержки
                m_ComponentLifeManager.TryLock(this, ref m_cm_locked);

                if (m_cm_locked)
                {
                    ret = Implementation__TestNewTransaction(transaction);
                }
            }
            finally
            {
                if (m_cm_locked)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            // результат
            return ret;
        }
        /// <summary>
        /// Returns false when the lock cannot be taken without waiting.
        /// </summary>
        public bool IsOurTransaction(Transaction tr)
        {
            bool ret = false;

            bool m_cm_locked = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // без задержки
                m_ComponentLifeManager.TryLock(this, ref m_cm_locked);

                if (m_cm_locked)
                {
                    ret = Implementation__IsOurTransaction(tr);
                }
            }
            finally
            {
                if (m_cm_locked)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            // результат
            return ret;
        }
        /// <summary>
        /// Unlike the test methods, this waits for the lock and passes its own name to Lock; the
        /// finally block releases only a lock that was actually taken.
        /// </summary>
        public Transaction GetClonedTransaction()
        {
            Transaction ret;

            bool m_cm_locked = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref m_cm_locked, "GetClonedTransaction");
                ret = Implementation__GetClonedTransaction();
            }
            finally
            {
                if (m_cm_locked)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            // результат
            return ret;
        }
        #endregion

        #region void IDisposable.Dispose()
        public void Dispose()
        {
            m_ComponentLifeManager.Dispose(this, true);
        }
        #endregion

        #region Structure_IComponentLifeTerminator members
        void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string method_name)
        {
            ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.Core_EnlistTransactionData, method_name);
        }
        /// <summary>
        /// Only the explicit path does work; with Disposing false both transactions are left as
        /// they are. The original belongs to the caller and is only dropped, while the clone is
        /// disposed after both fields have been cleared.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool Disposing)
        {
            if (Disposing)
            {
                // Решение об авто-откате вернется обратно в System.Transactions
                // Решения нужно явно себе присвоить
                Transaction cloned_tr = Interlocked.Exchange(ref m_ClonedTransaction, null);

                // не нужно больше используем
                Interlocked.Exchange(ref m_OriginalTransaction, null);

                // вызываем последнего.
                fendevio.lib.structure.DisposeUtils.Exec(cloned_tr);
            }
        }
        #endregion

        #region private implementation
        /// <summary>
        /// Equal means the same transaction as the enlisted one. Otherwise a new transaction is
        /// allowed only when the enlisted one has committed or aborted; any other status, such as
        /// Active or InDoubt, yields TestResult__Err_AlreadyEnlisted. A null argument is not equal
        /// and falls through to the status check.
        /// </summary>
        private tagTestResult Implementation__TestNewTransaction(Transaction transaction)
        {
            if (m_ClonedTransaction.Equals(transaction))
            {
                return tagTestResult.TestResult__Equal;
            }

            TransactionStatus t_status = m_ClonedTransaction.TransactionInformation.Status;
            if (t_status == TransactionStatus.Committed ||
              t_status == TransactionStatus.Aborted)
            {
                return tagTestResult.TestResult__CanEnlist;
            }

            return tagTestResult.TestResult__Err_AlreadyEnlisted;
        }
        private bool Implementation__IsOurTransaction(Transaction tr)
        {
            if (tr == null)
            {
                return false;
            }

            // Compares through Equals on the clone rather than by reference, because the stored
            // object is a clone and not the caller's instance.
            return m_ClonedTransaction.Equals(tr);
        }
        private Transaction Implementation__GetClonedTransaction()
        {
            return m_ClonedTransaction;
        }
        #endregion

        #region fields
        private Structure_ComponentLifeManager m_ComponentLifeManager;
        private Transaction m_ClonedTransaction;
        private Transaction m_OriginalTransaction;
        #endregion
    }
}
