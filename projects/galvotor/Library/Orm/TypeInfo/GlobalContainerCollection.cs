using System.Linq;
using System.Reflection;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// A singleton container class for holding the globally cachable container collection.
    /// </summary>
    /// <mutating>No</mutating>
    public class GlobalContainerCollection
    {
        /// <summary>
        /// Created on first use of Instance and then shared by all callers for the process
        /// lifetime.
        /// </summary>
        private static ContainerCollection _instance;

        //Do not allow construction
        private GlobalContainerCollection() {}

        /// <summary>
        /// The cache that stores OrmTypeInfo for types, this is static so as to be accessible from a static context and for consistency
        /// </summary>
        public static ContainerCollection Instance
        {
            get
            {
                // Creation on first use has no lock.
                if (_instance == null)
                {
                    _instance = new ContainerCollection();
                }
                return _instance;
            }
        }
    }        
}
