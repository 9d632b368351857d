using System.Linq;
using System.Reflection;
using galvotor.Library.Logging;

namespace galvotor.OffSite.ServiceLayer.Helpers
{
    public static partial class OrmTypeInfoHelper
    {
        /// <summary>
        /// GetIqueryableDataSource&lt;T&gt;, looked up once among the non-public static methods and
        /// cached (SetRegisteredMethod replaces it); when nothing is found it logs and returns null,
        /// so the next call searches again.
        /// </summary>
        internal static MethodInfo GetRegisteredMethod()
        {
            if (_registerOrmTypeEntityPolicyMethodInfo == null)
            {
                _registerOrmTypeEntityPolicyMethodInfo = typeof(OrmTypeInfoHelper)
                    .GetMethods(BindingFlags.NonPublic | BindingFlags.Static).Where(m => m.Name == "GetIqueryableDataSource").FirstOrDefault();
                if (_registerOrmTypeEntityPolicyMethodInfo == null)
                {
                    Logger.Instance.Debug("Could not Reflect to method \"GetIqueryableDataSource\"");
                }
            }

            return _registerOrmTypeEntityPolicyMethodInfo;
        }
    }
}
