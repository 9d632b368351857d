using System;

namespace galvotor.Library.Wrappers
{
    /// <summary>
    /// Plain-string result wrapper with a typed result.
    /// </summary>
    [Serializable]
    public class ResultWrapper<T> : BaseResultWrapper
    {
        public T Result { get; set; }
    }
}
