using System;
using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>Security context of the current user (ts_evt.Security).</summary>
    public class ts_Security
    {
        private static readonly System.Threading.AsyncLocal<Lazy<ts_DataUser>> s_flowUser = new System.Threading.AsyncLocal<Lazy<ts_DataUser>>();
        private ts_DataUser m_user;

        /// <summary>The signed-in user: the one the current request or job runs as (<see cref="RunAs(ts_DataUser)"/>), else the one set here.</summary>
        public ts_DataUser User { get => s_flowUser.Value?.Value ?? m_user; set => m_user = value; }

        /// <summary>The flow that <see cref="RunAs(ts_DataUser)"/> opened and that runs now (a server request, a job); null outside one.</summary>
        internal static object Flow => s_flowUser.Value;

        /// <summary>Lets the current async flow (a server request, a job) run as the user until the result is disposed.</summary>
        public static IDisposable RunAs(ts_DataUser user) => RunAs(() => user);

        /// <summary>As <see cref="RunAs(ts_DataUser)"/>, with the user read when first asked for.</summary>
        public static IDisposable RunAs(Func<ts_DataUser> user)
        {
            var previous = s_flowUser.Value;
            s_flowUser.Value = new Lazy<ts_DataUser>(user);
            return new FlowUser(previous);
        }

        private sealed class FlowUser : IDisposable
        {
            private readonly Lazy<ts_DataUser> m_previous;
            public FlowUser(Lazy<ts_DataUser> previous) { m_previous = previous; }
            public void Dispose() => s_flowUser.Value = m_previous;
        }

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
