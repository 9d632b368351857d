// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System.Collections;
using System.Collections.Generic;

namespace IQToolkit
{
    /// <summary>
    /// Something whose content is loaded on first use.
    /// </summary>
    public interface IDeferLoadable
    {
        bool IsLoaded { get; }
        void Load();
    }

    public interface IDeferredList : IList, IDeferLoadable
    {
    }

    public interface IDeferredList<T> : IList<T>, IDeferredList
    {
    }
}
