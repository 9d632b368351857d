/*
 * Holds the context given to Init so subclasses can read it through the protected Context
 * property.
 */
namespace galvotor.Library.DataProviders.Base
{
    public class BaseDataProvider
    {

        protected IDataProviderContext Context { get { return _context; } private set { _context = value; } }
        /// <summary>
        /// Each call replaces any earlier context.
        /// </summary>
        public void Init(IDataProviderContext dataProviderContext)
        {
            Context = dataProviderContext;
        }
        private IDataProviderContext _context;
    }
}
