#region Using directives

using System;

#endregion

namespace fendevio.lib.structure
{
  // Внимание!  Не изменять данную структуру, поскольку в RDF-евских методах
  // ссылаются на неё как на "pair<long, long>".

  [Serializable]
  public
  struct Pair_s<T1, T2>
  {
    public T1 first;
    public T2 second;

    public Pair_s(T1 f, T2 s) { first = f; second = s; }

    /// <summary>
    /// Copies field by field, the same as plain struct assignment.
    /// </summary>
    public Pair_s(Pair_s<T1, T2> x) { first = x.first; second = x.second; }
  }
}
