using System;

namespace galvotor.Library.Wrappers
{
    /// <summary>
    /// Localized result wrapper with a typed result. A result type that is a class with a
    /// parameterless constructor (a list, a result object) starts as a new instance, so callers can
    /// add to it at once; other types start as their default.
    /// </summary>
    [Serializable]
    public class LocalizableResultWrapper<T> : BaseLocalizableResultWrapper
    {
        public LocalizableResultWrapper()
        {
            Type type = typeof(T);
            if (type.IsClass && !type.IsAbstract && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                this.Result = (T)Activator.CreateInstance(type);
            }
        }

        public T Result { get; set; }
    }
}
