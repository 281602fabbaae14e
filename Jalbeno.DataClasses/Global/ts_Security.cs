using System;
using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>Security context of the current user (ts_evt.Security).</summary>
    public class ts_Security
    {
        public ts_DataUser User { get; set; }

        /// <summary>True for dbo and for members of the group or database role of that name.</summary>
        public bool IsMemberInDatabaseRole(string roleName)
            => User != null && (User.IsDbo || User.MemberOfGroups.Any(g => string.Equals(g.UserName, roleName, StringComparison.OrdinalIgnoreCase)));

        /// <summary>The level of the named permission: granted (write) for dbo and members of the role of that name.</summary>
        public DBOPermission GetPermission(string permissionName)
            => IsMemberInDatabaseRole(permissionName) ? DBOPermission.Write : DBOPermission.Disabled;

        /// <summary>
        /// Admin of a module: dbo, a member of SecurityAdmin, or a user who may write rights (area Rights) on an owner
        /// group of the module (of any module when none is given).
        /// </summary>
        public bool IsModuleAdmin(ts_Module? module)
            => User != null && (IsMemberInDatabaseRole("SecurityAdmin") || User.UserGroups.Any(g => g.PermissionArea == ts_DataPermission.ts_PermissionArea.Rights
                && g.HasWriteRight && (module == null || g.OwnerGroup?.Modul == module)));
    }
}
