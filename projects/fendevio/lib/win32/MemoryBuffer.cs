using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;


namespace fendevio.lib.win32 {
  /// <summary>
  /// Реализует обертку над буфером памяти, созданным средствами WinAPI
  /// </summary>
  public class MemoryBuffer: SafeHandle {
    /// <summary>
    /// Size in bytes of the block held in handle. It is zero whenever no block is owned.
    /// </summary>
    nuint m_mem_sz = 0;


    /// <summary>
    /// Создает объект, связанный с новым буферов памяти заданного размера.
    /// Указатель на буфер будет доступен через родительское поле handle, размер буфера в байтах - через поле m_mem_sz
    /// </summary>
    /// <param name="mem_sz">размер буфера памяти в байтах</param>
    public MemoryBuffer( UIntPtr mem_sz ): base( IntPtr.Zero, true ) {
      // A zero size allocates nothing; the buffer stays invalid with handle equal to IntPtr.Zero.
      if ( mem_sz == UIntPtr.Zero )
        return;

      // Allocating and recording the pointer inside finally keeps an asynchronous exception from
      // leaving a block that handle does not record.
      RuntimeHelpers.PrepareConstrainedRegions();
      try {
      }
      finally {
        // просто выделяем память
        handle = MemoryUtils.AllocMemory( mem_sz );
        // сохраняем размер блока памяти
        m_mem_sz = mem_sz;
      }
    } // public MemoryBuffer( UIntPtr mem_sz )

    /// <summary>
    /// См. документацию к одноименному конструктору с параметром типа UIntPtr.
    /// </summary>
    /// <param name="mem_sz">размер буфера памяти в байтах</param>
    public MemoryBuffer( uint mem_sz ): this( (UIntPtr)mem_sz ) { }


    #region SafeHandle members override

    /// <summary>
    /// Признак корректности выделения памяти - признак равенства указателя, содержащегося в поле handle, нулевому указателю
    /// </summary>
    public override bool IsInvalid { get { return handle == IntPtr.Zero; } }

    protected sealed override bool ReleaseHandle() {
      /* Сначала получаем указатель на выделенный блок памяти и сразу же заменяем handle на IntPtr.Zero
       * Это позволяет избежать случаев неоднократной обработки одного и того же выделенного блока памяти */
      IntPtr l_mem_block_ptr = Interlocked.Exchange( ref handle, IntPtr.Zero );

      // A buffer that never held a block reports a successful release.
      bool rslt = true;

      // Если указатель равен нулевому, то блок не был выделен и освобождать ничего не нужно
      if ( l_mem_block_ptr != IntPtr.Zero ) {
        //Сначала приводим размер буфера к нулю, если вдруг управление не будет возвращено из последующего блока
        nuint l_mem_sz = m_mem_sz;
        m_mem_sz = 0;

        /* Далее, обрабатывается содержимое блока (если нужно). Этот блок является перекрываемым виртуальным методом. По умолчанию
         * его возвращаемое значение равно true */
        try {
          // The hook runs while the block is still allocated and readable. The block is freed even
          // if the hook throws.
          rslt = ReleaseMemoryData( l_mem_block_ptr, l_mem_sz );
        } finally {
          // Наконец, освобождается сам блок памяти
          MemoryUtils.FreeMemory( l_mem_block_ptr );
        }
      }

      return rslt;
    }
    #endregion SafeHandle members override

    /// <summary>
    /// Метод, который необходимо перекрыть в производных классах для того, что бы добавить возможности по освобождению памяти,
    /// которая размещается по указателю mem_ptr.
    /// Отрицательный результат сигнализирует, что возникла ошибка освобождения памяти и необходимо как можно скорее завершить
    /// работу приложения
    /// </summary>
    protected virtual bool ReleaseMemoryData( IntPtr mem_ptr, UIntPtr mem_sz ) {
      // By default there is nothing to clean up beyond the block itself.
      return true;
    }
  } //public class MemoryBuffer: SafeHandle
} // fendevio.lib.win32
