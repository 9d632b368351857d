/*
 * Builds code-access permissions for this OLE DB provider on top of DBDataPermission. Opening a
 * connection demands a new permission that allows only that exact connection string. Executing a
 * command demands one shared permission, built once when the type is initialized. Copy uses the
 * private copy constructor, so a copy is still an OleDbPermission.
 */
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using System.Data;
using System.Data.Common;

using fendevio.data.oledb.core;

namespace fendevio.data.oledb
{
    public sealed class OleDbPermission : DBDataPermission
    {
        /// <summary>
        /// Built once during static initialization and reused by every Demand_Execute call, so no
        /// permission object is created per execution.
        /// </summary>
        private static readonly CodeAccessPermission sm_ExecutePermission = Helper__CreateExecutePermission();
        
        // #b001 Вызов из функции OleDbPermission.Copy ссылается на закрытый конструктор OleDbPermission
        public OleDbPermission(PermissionState state) : base(state) {}
        private OleDbPermission(OleDbPermission x) : base(x) // #b001
        { }
        
        // #b004
        internal OleDbPermission(OleDbPermissionAttribute permissionAttribute)
        : base(permissionAttribute)
        {}
        
        internal static void Demand_Open(Core_ConnectionOptions options)
        {
            // The permission starts at PermissionState.None, so it grants nothing beyond the entry
            // added next.
            OleDbPermission p = new OleDbPermission(PermissionState.None);
            // AllowOnly with an empty restrictions string allows this connection string only, with
            // no extra keywords.
            p.Add(options.ConnectionString, string.Empty, KeyRestrictionBehavior.AllowOnly);
            p.Demand();
        }
        
        /*
        * #b002
         * */
        internal static void Demand_Execute()
        {
            sm_ExecutePermission.Demand();
        }
        
        /// <summary>
        /// Calls to this method are removed from non-DEBUG builds; the catch rethrows the
        /// SecurityException unchanged.
        /// </summary>
        [Conditional("DEBUG")]
        internal static void Debug__VerifyDemand_Execute()
        {
            try
            {
                Demand_Execute();
            }
            catch (System.Security.SecurityException)
            {
                throw;
            }
        }
        
        public override IPermission Copy()
        {
            // #b001
            return new OleDbPermission(this);
        }
        
        private static CodeAccessPermission Helper__CreateExecutePermission() // #b002
        {
            OleDbPermission cap = new OleDbPermission(PermissionState.None);
            cap.Add(string.Empty, string.Empty, KeyRestrictionBehavior.AllowOnly);
            return cap;
        }
    }
}
