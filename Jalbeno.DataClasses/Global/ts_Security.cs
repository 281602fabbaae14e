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
    }
}
