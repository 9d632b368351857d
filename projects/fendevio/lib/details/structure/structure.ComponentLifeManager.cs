using System;
using System.Diagnostics;
using System.Threading;

namespace fendevio.lib.details.structure
{
	using ComponentLifeTerminator = Structure_IComponentLifeTerminator;

	/// <summary>
	/// Tracks users of a component: m_CntRef counts active locks, m_State moves OK, BeginDispose,
	/// Terminated in that order only.
	/// </summary>
	internal struct Structure_ComponentLifeManager
	{
		// STATE - ---

		private const int c_ComponentLifeState_OK = 0;
		private const int c_ComponentLifeState_BeginDispose = 1;
		private const int c_ComponentLifeState_Terminated = 2;

		private int m_CntRef;
		private int m_State;
		private bool m_IsDisposing;

		// PUBLIC - --

		public void Dispose( ComponentLifeTerminator pCLT, bool disposing )
		{
			// сюда попадает, если объект явно освобождается (когда вызывается .Dispose() - disposing=true), и если не явно (т.е. когда вызывается деструктор - disposing=false):

			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			// Work placed in the finally block of a constrained region cannot be interrupted by a
			// thread abort halfway through.
			try { }
			finally
			{
				// Only the first caller moves the state from OK to BeginDispose, so a second
				// Dispose or a finalizer running after Dispose does nothing here.
				if (Interlocked.CompareExchange( ref m_State, c_ComponentLifeState_BeginDispose, c_ComponentLifeState_OK ) == c_ComponentLifeState_OK)
				{
					// Written before CER__UnLock so the terminator sees whether release came from
					// Dispose (true) or from a finalizer (false).
					m_IsDisposing = disposing; // NOTE важный код. Запоминаем причину вызова освобождения в нашем новом локе (CER_UnLock). Причина нужна для деструктора потомка, чтобы корректно с ним (с потомком) отработать
					CER__UnLock( pCLT );
				}
			}
		}

		public void Lock(
			ComponentLifeTerminator pCLT,
			ref bool lock_flag,
			string ExecMethodName
		)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try { }
			finally { CER__Lock( pCLT, ref lock_flag, ExecMethodName ); }
		}

		public void TryLock(
			ComponentLifeTerminator pCLT,
			ref bool lock_flag
		)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try { }
			finally { CER__TryLock( pCLT, ref lock_flag ); }
		}

		public void UnLock( ComponentLifeTerminator pCLT )
		{
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try { }
			finally { CER__UnLock( pCLT ); }
		}

		public bool IsAlive()
		{
			// Still true during BeginDispose; only after termination does it return false.
			return !(m_State == c_ComponentLifeState_Terminated);
		}

		// [ ! ] вызывать метод в лоченом состоянии (обязательно между .Lock и .UnLock)

		[System.Diagnostics.Conditional( "DEBUG" )]
		public void Debug__CheckLifeIsLock()
		{
		}

		[System.Diagnostics.Conditional( "DEBUG" )]
		public void Debug__CheckLifeIsUnLock()
		{
		}

		// PRIVATE - -
		// CER (Constrained Execution Region) - - - - - - - - - - - -

		// внимание, метод вызывается в критической прозоне, когда все данные подготовлены.

		private void CER__Lock(
			ComponentLifeTerminator pCLT,
			ref bool lock_flag,
			string ExecMethodName
		)
		{
			if (m_State == c_ComponentLifeState_OK)
			{
				// объект не в процессе удаления (освобождения, удаления) LC-ресурса. Такой сценарий может быть если случайно (незаметно) удалить объект (объект удаляется в момент нашего вставания в лок ( .Lock() ), в таком случае состояние m_State .Lock() захватит уже после отработки CER__UnLock ) 

				Interlocked.Increment( ref m_CntRef ); // дали знать другим тоководам, что мы не спим - мы работаем

				// NOTE гарантируется запуск CER__UnLock, если был вызов CER__Lock , но из-за поточных КО, мы должны отдельно проверять, что ожидаемо стало с m_State

				if (m_State == c_ComponentLifeState_OK)
				{
					lock_flag = true; // (+) state OK
					return;
				}

				// Undoes the increment above; if this was the last user it also runs termination.
				CER__UnLock( pCLT );
			}

			// Reached both when the object was already disposing and when disposal began during
			// the lock attempt.
			pCLT.ComponentLife__ThrowObjectDisposed( ExecMethodName );
		}

		/// <summary>
		/// Same as CER__Lock but reports failure only by leaving lock_flag false instead of
		/// throwing.
		/// </summary>
		private void CER__TryLock(
			ComponentLifeTerminator pCLT,
			ref bool lock_flag
		)
		{
			if (m_State == c_ComponentLifeState_OK)
			{
				// объект не в процессе удаления (освобождения, удаления) LC-ресурса. Такой сценарий может быть если случайно (незаметно) удалить объект (объект удаляется в момент нашего вставания в лок ( .Lock() ), в таком случае состояние m_State .Lock() захватит уже после отработки CER__UnLock ) 

				System.Threading.Interlocked.Increment( ref m_CntRef ); // дали знать другим тоководам, что мы не спим - мы работаем

				// NOTE гарантируется запуск CER__UnLock, если был вызов CER__Lock , но из-за поточных КО, мы должны отдельно проверять, что ожидаемо стало с m_State

				if (m_State == c_ComponentLifeState_OK)
				{
					lock_flag = true; // (+) state OK
					return;
				}

				CER__UnLock( pCLT );
			}
		}

		private void CER__UnLock( ComponentLifeTerminator pCLT )
		{
			// [ ! ] вызывать метод можно только если ранее был вызван метод CER_Lock

			if (System.Threading.Interlocked.Decrement( ref m_CntRef ) == -1) // все объекты отработали использование LC-ресурса (каждый удостоверился, что больше не используем данный LC-ресурс (каждый ответил полной тишиной) + если ранее был принят запрос на удаление объекта (m_State == c_ComponentLifeState_BeginDispose)) (чтобы не произошел дедлок, если cntRef падает: -1, -2, -3, и состояния c_ComponentLifeState_BeginDispose так и не увидели)
			{
				// Termination runs from whichever thread drops the count to -1, which may be a
				// locking thread rather than the disposing one.
				CER__TryTerminate( pCLT );
			}
		}

		private void CER__TryTerminate( ComponentLifeTerminator pCLT )
		{
			// [ ! ] если CER__TryTerminate вызвался из-за 'сигнала -1', то это значит, что ранее состояние было выброшено в c_ComponentLifeState_BeginDispose в Dispose ( т.е. вызвалось если было .Dispose() )
			// (det) должно быть только одно завершение

			if (System.Threading.Interlocked.CompareExchange( ref m_State, c_ComponentLifeState_Terminated, c_ComponentLifeState_BeginDispose ) != c_ComponentLifeState_BeginDispose)
			{
				// already
				return;
			}

			// учет внешнего события (удаление LC-ресурса при работе GC, или при явном .Dispose), из-за которого работа метода CER_Lock завершена

			pCLT.ComponentLife__Terminator( m_IsDisposing );
		}
	}
}
