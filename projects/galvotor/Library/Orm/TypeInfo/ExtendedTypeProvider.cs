using System;
using galvotor.Library.Reflection;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// A type provider that uses an OrmTypeInfoContainer to deliver runtime types
    /// </summary>
    public class ExtendedTypeProvider : IExtendedTypeProvider
    {
        /// <summary>
        /// May be null; the provider then returns types unchanged.
        /// </summary>
        private OrmTypeInfoContainer _container;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ormTypeInfoContainer">The OrmTypeInfoContainer for mapping types</param>
        public ExtendedTypeProvider(OrmTypeInfoContainer ormTypeInfoContainer)
        {
            _container = ormTypeInfoContainer;
        }

        #region IExtendedTypeProvider Members

        /// <summary>
        /// Returns the runtime type of a stronly typed class.
        /// </summary>
        /// <param name="type">The stronly typed class</param>
        /// <returns>The runtime type</returns>
        public Type GetExtendedType(Type type)
        {
            // Without a container the requested type is returned as is, so callers always get a
            // type back.
            return _container != null ? _container.GetActualType(type) : type;
        }
        #endregion
    }
}
