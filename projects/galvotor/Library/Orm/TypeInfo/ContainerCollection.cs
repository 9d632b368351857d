using System;
using System.Reflection;
using System.Collections.Generic;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// A container for containers... because we wanted to split ORM Type Info Containers.
    /// </summary>
    public class ContainerCollection
    {
        /// <summary>
        /// Order matters: lookups use the first container that knows a type.
        /// </summary>
        private List<OrmTypeInfoContainer> _containers;

        /// <summary>
        /// Constructor that initializes an empyty collection.
        /// </summary>
        public ContainerCollection()
        {
            _containers = new List<OrmTypeInfoContainer>();
        }

        /// <summary>
        /// Registers an OrmTypeInfoContainer to the list of containers polled for any type requested through GetOrmTypeInfoForType.
        /// </summary>
        /// <param name="container">The OrmTypeInfoContainer to register as a source for type info.</param>
        public void Register(OrmTypeInfoContainer container)
        {
            // Null is ignored rather than stored, so the lookup loop never meets a null container.
            if (container == null)
            {
                return;
            }

            // Registering the same container twice keeps its first position and does not add a
            // second entry.
            if (!_containers.Contains(container))
            {
                _containers.Add(container);
            }
        }

        /// <summary>
        /// For a given type this call will search the list of OrmTypeInfoContainer and return a set of info about the type if found.
        /// If more than a single container holds information about a given type, the first container in the list will be used.
        /// </summary>
        /// <param name="type">The type to lookup.</param>
        /// <returns>The type info for the given type.</returns>
        public OrmTypeInfo GetOrmTypeInfoForType(Type type)
        {
            //Iterate the containers, queryin them for the given type and return info if found
            foreach (OrmTypeInfoContainer container in _containers)
            {
                // A container that does not know the type returns null, and the search moves on to
                // the next one; a later container is never consulted once an earlier one answers.
                OrmTypeInfo info = container.TryGetAndRegisterOrmType(type);
                if (info != null)
                {
                    return info;
                }
            }

            //No containers was able to provide an OrmTypeInfo for the given type
            return null;
        }

        /// <summary>
        /// Clears the existing containers from the collection.
        /// </summary>
        public void Clear()
        {
            // After Clear every lookup returns null until containers are registered again.
            _containers.Clear();
        }
    }
}
