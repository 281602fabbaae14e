/*
 * Loads permission rows: all of them, every row of one area, or the rows that apply to one user.
 * For the user case a private filter keeps rows held either by the user directly or by any group
 * the user belongs to in UserGroupMembers, and it can narrow the result to one area.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataPermission_C : ts_DataBase_C<ts_DataPermission>
    {
        public ts_DataPermission_C(TsDBA connection) : base(connection) { }
        /// <summary>The rights of all users and groups in the area.</summary>
        public ts_DataPermission_C(TsDBA connection, ts_DataPermission.ts_PermissionArea area) : base(connection, new ByColumn("PermissionArea", area), null) { }

        /// <summary>The rights of the user and of the groups the user belongs to, optionally of one area.</summary>
        public ts_DataPermission_C(TsDBA connection, ts_DataUser user, ts_DataPermission.ts_PermissionArea? area = null)
            : base(connection, new UserPermissionFilter(user.UserID, area), user) { }

        private sealed class UserPermissionFilter : ts_DataFilter
        {
            private readonly int m_userId;
            private readonly ts_DataPermission.ts_PermissionArea? m_area;
            public UserPermissionFilter(int userId, ts_DataPermission.ts_PermissionArea? area) { m_userId = userId; m_area = area; }

            protected internal override void Apply(ts_Query q)
            {
                // The user id is bound once, and the same parameter serves both the direct
                // comparison and the group subquery.
                var p = q.P(m_userId);
                q.Where($"{q.C("UserId")} = {p} OR {q.C("UserId")} IN (SELECT {q.C("UserGroupId", "UserGroupMembers")} FROM {q.T("UserGroupMembers")} WHERE {q.C("UserId", "UserGroupMembers")} = {p})");
                // With a null area this test is skipped, so the result covers the user's rights in
                // every area.
                if (m_area != null) q.Equal("PermissionArea", m_area.Value);
            }
        }
    }
}
