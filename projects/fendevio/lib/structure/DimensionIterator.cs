#region Using directives

using System;

#endregion

namespace fendevio.lib.structure
{
  /// <summary>
  /// Walks every index tuple, and dimension 0 changes fastest. For example bounds 0..1 by 0..2 give
  /// (0,0),(1,0),(0,1),(1,1),(0,2),(1,2). A new iterator is already Ok on the first tuple, so Point
  /// should be read before the first Next.
  /// </summary>
  public
  sealed
  class DimensionIterator
  {
    private const ste_err_src_id c_ErrSourceID = ste_err_src_id.DimensionIterator;

    /// <summary>
    /// The fields keep their defaults, and m_NoElements starts true. This iterator is therefore
    /// empty: Eof is true and Next returns false.
    /// </summary>
    public DimensionIterator() {}

    public DimensionIterator(System.Array array)
    {
      if (array == null)
      {
        throw_sys_error.argument_is_null(
          ste_err_src_id.DimensionIterator,
          "constructor",
          "array"
          );
      }

      int rank = array.Rank;

      tagDimData[] dims = new tagDimData[rank];

      // Zero dimensions count as empty.
      bool no_elements = rank <= 0;

      for (int i = NumericLimits.GetZeroValue(rank); i < rank; ++i)
      {
        tagDimData data = new tagDimData(array, i);

        // One empty dimension makes the whole product empty.
        if (data.empty()) { no_elements = true; }

        dims[i] = data;
      }


      m_Dims     = dims;
      m_Count    = dims.Length;
      // The point buffer is created lazily from the lower bounds on first use.
      m_Point    = null;
      m_State    = tag_state.ok;
      m_NoElements = no_elements;
    }


		public DimensionIterator(
      params DimensionBounds[] dimensions
      )
    {
      if (dimensions == null)
      {
        throw_sys_error.argument_is_null(
          ste_err_src_id.DimensionIterator,
          "constructor",
          "dimensions"
          );
      }


      int rank = dimensions.Length;

      tagDimData[] dims = new tagDimData[rank];

      bool no_elements = rank <= 0;

      for (int i = NumericLimits.GetZeroValue(rank); i < rank; ++i)
      {
        tagDimData data = new tagDimData(dimensions[i]);

        if (data.empty()) { no_elements = true; }

        dims[i] = data;
      }


      m_Dims     = dims;
      m_Count    = dims.Length;
      m_Point    = null;
      m_State    = tag_state.ok;
      m_NoElements = no_elements;
    }




    public
    bool
    Eof
    {
      get
      {
        // -- Последовательная проверка всех состоянейе для избежания переполнения стека.
        // -- Затрудняет контроль кода, поэтому если портится быстродействие или тем более, если возникают проблемы,
        // -- то этот фрагмент необходимо вынести в отдельный метод.

        if (m_State == tag_state.eof) { return true; }
        // bof is checked before m_NoElements, so an empty iterator that stepped back reports Bof,
        // not Eof.
        if (m_State == tag_state.bof) { return false; }
        if (m_NoElements) { return true; }

        return false;
      }
    }


    public
    bool
    Bof
    {
      get
      {
        return m_State == tag_state.bof;
      }
    }




    public
    bool
    Ok
    {
      get
      {
        // -- Последовательная проверка всех состоянейе для избежания переполнения стека.
        // -- Затрудняет контроль кода, поэтому если портится быстродействие или тем более, если возникают проблемы,
        // -- то этот фрагмент необходимо вынести в отдельный метод.

        if (m_State == tag_state.eof) { return false; }
        if (m_State == tag_state.bof) { return false; }
        if (m_NoElements) { return false; }

        return true;
      }
    }


    public
    int
    Size
    {
      get
      {
        return m_Count;
      }
    }


    public
    int[]
    Point
    {
      get
      {
        // -- Последовательная проверка всех состоянейе для избежания переполнения стека.
        // -- Затрудняет контроль кода, поэтому если портится быстродействие или тем более, если возникают проблемы,
        // -- то этот фрагмент необходимо вынести в отдельный метод.

        if (m_State == tag_state.eof) { Helper__ThrowError__cant_get_point__eof(); }
        if (m_State == tag_state.bof) { Helper__ThrowError__cant_get_point__bof(); }
        if (m_NoElements) { Helper__ThrowError__cant_get_point__eof(); }


        // The live buffer is returned, and Next, Prev and the restarts change it in place. Copy it
        // to keep a position.
        if (m_Point == null)
        {
          Helper__CreateInitialPoint();
        }

        return m_Point;
      }
    }


    public
    int
    GetLowerBound(int index)
    {
      if (index < 0 || index >= this.Size)
      {
        Helper__ThrowArgError__bad_dim_index(
          "GetLowerBound",
          index
          );
      }

      return m_Dims[index].lower_bound;
    }


    public
    int
    GetUpperBound(int index)
    {
      if (index < 0 || index >= this.Size)
      {
        Helper__ThrowArgError__bad_dim_index(
          "GetUpperBound",
          index
          );
      }

      return m_Dims[index].upper_bound;
    }


    public
    void
    Restart()
    {
      // The work sits in the finally of an empty try. On .NET Framework, a thread abort then
      // cannot interrupt it and leave the state and point half-updated.
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
      }
      finally
      {
        m_State = tag_state.ok;

        // A point that was never created stays null. Lazy creation yields the lower bounds anyway.
        if (m_Point != null)
        {
          for (int i = 0, len = m_Point.Length; i != len; ++i)
          {
            m_Point[i] = m_Dims[i].lower_bound;
          }
        }
      }
    }


    public
    void
    RestartEnd()
    {
      // On an empty iterator the state is left unchanged.
      if (m_NoElements) { return; }

      if (m_Point == null)
      {
        // Create initial buffer and afterwards use it

        int it__ndims = m_Count;

        // The new buffer is filled outside the protected region, so the finally only has to
        // assign.
        int[] new_point = new int[it__ndims];
        for (int i = 0; i != it__ndims; ++i)
        {
          new_point[i] = m_Dims[i].upper_bound;
        }

        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
        }
        finally {
          m_State = tag_state.ok;
          m_Point = new_point;
        }
      }
      else
      {
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
        }
        finally
        {
          m_State = tag_state.ok;

          for (int i = 0, len = m_Point.Length; i != len; ++i)
          {
            m_Point[i] = m_Dims[i].upper_bound;
          }
        }
      }
    }


    public
    bool
    Next()
    {
      // Проверка ситуации когда итератор попал за конец (Eof).
      // В этой ситуации уже не стоит что-либо делать.

      if (m_State == tag_state.eof) { return false; }

      // Leaving bof does not move the point; Prev stopped at the first element, or the point was
      // never created. The iterator therefore re-enters the first element.
      if (m_State == tag_state.bof)
      {
        // Была ситуация перехода за левый край таблицы (bof).
        // Текущее состояние - позиция под первым элементом (фиктивный элемент до начала таблицы).

        if (m_NoElements)
        {
          // Была ситуация перехода за левый край таблицы (bof).
          // Таблица нулемерная.

          // Переход к "нигде".

          m_State = tag_state.eof;
          return false;
        }

        // Был переход за левый край таблицы (bof).
        // В результате переход к первому элементу.

        m_State = tag_state.ok;
        return true;
      }


      if (m_NoElements)
      {
        // Пустая таблица, устанавливается состояние за пределами (eof).

        m_State = tag_state.eof;
        return false;
      }


      if (m_Point == null)
      {
        // Обычная ситуация с первым обращением.

        Helper__CreateInitialPoint();
      }


      // Пытаемся расширить любую размерность.


      int i = 0;
      int size = m_Point.Length;

      // Works like an odometer. It raises the lowest dimension that is below its upper bound, then
      // resets the lower ones to their lower bounds.
      for (; i < size; ++i)
      {
        if (m_Point[i] < m_Dims[i].upper_bound)
        {
          m_Point[i] += 1;
          break;
        }
      }


      // At eof the point stays at the upper bounds, so Prev from eof returns to the last element.
      if (i == size)
      {
        // -- Достигнут конец.
        // (Ни в одной размерности не возможно выбрать номер элемнта больше, чем уже задейстовано)

        m_State = tag_state.eof;

        return false;
      }


      // Если была успешно отполнена какая либо итерация, то необходимо вернуть все нижестоящие
      // размерности к первоначальному состоянию.

      while (--i >= 0)
      {
        m_Point[i] = m_Dims[i].lower_bound;
      }


      return true;
    }


    public
    bool
    Prev()
    {
      // Проверка ситуации когда итератор попал за левый край (Bof).
      // В этой ситуации уже не стоит что-либо делать.

      if (m_State == tag_state.bof) { return false; }


      if (m_State == tag_state.eof)
      {
        // Была ситуация перехода за пределы таблицы (Eof).
        // Текущее состояние - позиция после последнего элемента (фиктивный элемент после конца таблицы).

        if (m_NoElements)
        {
          // Была ситуация перехода за пределы таблицы (Eof).
          // Таблица нулемерная.

          // Переход к "нигде".

          m_State = tag_state.bof;
          return false;
        }


        // Был переход за конец итератора (Eof).
        // В результате переход к последнему элементу.

        m_State = tag_state.ok;
        return true;
      }


      if (m_NoElements)
      {
        // Пустая таблица.

        m_State = tag_state.bof;
        return false;
      }


      // Prev before any Next or Point read goes straight to bof. The first element has no
      // predecessor.
      if (m_Point == null)
      {
        // Эта ситуация не очевидна - перед первым применением Prev не применямли Next
        // У "обычных" итераторов это приводит к исключению.

        m_State = tag_state.bof;
        return false;
      }



      // Пытаемся уменьшить любую размерность.


      int i = 0;
      int size = m_Point.Length;

      for (; i < size; ++i)
      {
        if (m_Point[i] > m_Dims[i].lower_bound)
        {
          m_Point[i] -= 1;
          break;
        }
      }

      if (i == size)
      {
        // -- Достигнут левый край.
        // (Ни в одной размерности не возможно указать на нулевой элемент)

        m_State = tag_state.bof;

        return false;
      }



      // Если была успешно отполнена какая либо архаизация, то необходимо проапдейтить все нижестоящие
      //  размерности к максимально возможным значениям.
      while (--i >= 0)
      {
        m_Point[i] = m_Dims[i].upper_bound;
      }


      return true;
    }


// Multidimension State
    private enum tag_state
    { ok, bof, eof }


    private DimensionIterator.tag_state m_State;
    private tagDimData[]                m_Dims;
    private int                         m_Count;
    private int[]                       m_Point;
    /// <summary>
    /// Defaults to true so that the parameterless constructor gives an empty iterator.
    /// </summary>
    private bool                        m_NoElements = true;


// Implementation details

    /// <summary>
    /// Creates m_Point from m_Dims' lower bounds
    /// </summary>
    private
    void
    Helper__CreateInitialPoint()
    {
      int[] new_point = new int[m_Count];

      for (int i = 0, len = m_Count; i != len; ++i)
      {
        new_point[i] = m_Dims[i].lower_bound;
      }
      m_Point = new_point;
    }


// Details
    private
    void
    Helper__ThrowArgError__bad_dim_index(
      string method_name,
      int index
      )
    {
      t_structure_error_record record = new t_structure_error_record(
        ste_err_src_id.DimensionIterator,
        ste_err_msg_id.dim_it__wrong_dim_index_3
        );
      record
        .push(method_name)
        .push(index)
        .push(this.Size);

      throw_sys_error.argument_out_of_range(
        record,
        "index",
        index
        );
    }

    private
    static
    void
    Helper__ThrowError__cant_get_point__eof()
    {
      t_structure_error_record record = new t_structure_error_record(
        ste_err_src_id.DimensionIterator,
        ste_err_msg_id.dim_it__cant_get_point__invalid_state_1
        );
      record.push("eof");

      throw_sys_error.invalid_operation(record);
    }

    private
    static
    void
    Helper__ThrowError__cant_get_point__bof()
    {
      t_structure_error_record record = new t_structure_error_record(
        ste_err_src_id.DimensionIterator,
        ste_err_msg_id.dim_it__cant_get_point__invalid_state_1
        );
      record.push("bof");

      throw_sys_error.invalid_operation(record);
    }


    private
    struct tagDimData
    {
      public readonly int lower_bound;
      public readonly int upper_bound;

      public tagDimData(System.Array array, int iDim)
      {
        this.lower_bound = array.GetLowerBound(iDim);
        this.upper_bound = array.GetUpperBound(iDim);
      }

      public tagDimData(DimensionBounds dimensionBound)
      {
        this.lower_bound = dimensionBound.Lower;
        this.upper_bound = dimensionBound.Upper;
      }

      public bool empty() { return ArrayUtils.EmptyRange(this.lower_bound, this.upper_bound); }
    }
  }
}
