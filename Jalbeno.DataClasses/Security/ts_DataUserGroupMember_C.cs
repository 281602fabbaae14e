/*
 * Collects membership rows. The pair constructor gives the base a private filter built from both
 * users' ids, so only rows linking that user to that group match.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataUserGroupMember_C : ts_DataBase_C<ts_DataUserGroupMember>
    {
        public ts_DataUserGroupMember_C(TsDBA connection) : base(connection) { }

        /// <summary>The membership of the user in the group (none or one row).</summary>
        public ts_DataUserGroupMember_C(TsDBA connection, ts_DataUser user, ts_DataUser userGroup)
            : base(connection, new MemberFilter(user.UserID, userGroup.UserID), null) { }

        private sealed class MemberFilter : ts_DataFilter
        {
            private readonly int m_userId;
            private readonly int m_userGroupId;
            public MemberFilter(int userId, int userGroupId) { m_userId = userId; m_userGroupId = userGroupId; }

            protected internal override void Apply(ts_Query q)
            {
                // Each id adds its own equality condition; both ids are read from the users once,
                // at construction.
                q.Equal("UserId", m_userId);
                q.Equal("UserGroupId", m_userGroupId);
            }
        }
    }
}
