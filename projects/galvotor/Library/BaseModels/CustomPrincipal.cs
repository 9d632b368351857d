using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace galvotor.Library.BaseModels
{
    /// <summary>
    /// The signed-in user with the roles granted to it.
    /// </summary>
    public class CustomPrincipal : IPrincipal
    {
        private List<CustomRole> _Roles = new List<CustomRole>();

        public CustomPrincipal(IIdentity identity)
        {
            Identity = identity;
        }

        public IIdentity Identity { get; private set; }

        public List<CustomRole> Roles
        {
            get { return _Roles; }
            set { _Roles = value; }
        }

        public bool IsInRole(string role)
        {
            return _Roles != null && _Roles.Any(r => r.RoleName == role);
        }

        /// <summary>
        /// True when the principal has at least one of the roles.
        /// </summary>
        public bool IsInRole(string[] roles)
        {
            return roles != null && roles.Any(IsInRole);
        }
    }
}
