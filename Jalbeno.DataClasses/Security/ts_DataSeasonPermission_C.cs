/*
 * Loads season permission rows through the generic collection base. The user constructor hands the
 * base a private filter that limits the query to that user's UserId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataSeasonPermission_C : ts_DataBase_C<ts_DataSeasonPermission>
    {
        public ts_DataSeasonPermission_C(TsDBA connection) : base(connection) { }

        /// <summary>The season entries of the user.</summary>
        public ts_DataSeasonPermission_C(TsDBA connection, ts_DataUser user)
            : base(connection, new UserSeasonFilter(user.UserID), null) { }

        private sealed class UserSeasonFilter : ts_DataFilter
        {
            private readonly int m_userId;
            public UserSeasonFilter(int userId) { m_userId = userId; }

            /// <summary>
            /// The id is read from the user once, at construction, so later changes to that user
            /// object do not alter this filter.
            /// </summary>
            protected internal override void Apply(ts_Query q) => q.Equal("UserId", m_userId);
        }
    }
}
