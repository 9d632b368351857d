/*
 * Declarative form of OleDbPermission. It may be applied repeatedly to assemblies, types,
 * constructors and methods, and it is not inherited. CreatePermission turns its settings into an
 * OleDbPermission through that class's internal constructor.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Data.Common;

namespace fendevio.data.oledb
{
    [Serializable()]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class OleDbPermissionAttribute : DBDataPermissionAttribute // #b004
    {
        public OleDbPermissionAttribute(SecurityAction action)
            : base(action) // #b004
        { }
        
        public override IPermission CreatePermission()
        {return new OleDbPermission(this);} // #b004
    }
}
