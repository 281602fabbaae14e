/*
 * Loads licence assignments through a private filter that the constructors fill differently: no
 * filter, one id, a list of users with their groups, or a set of products. Products go through an
 * IN condition. The user condition is written as SQL text built from the query's column, table and
 * parameter helpers.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataUserLicense_C : ts_DataBase_C<ts_DataUserLicense>
    {
        /// <summary>All licence assignments.</summary>
        public ts_DataUserLicense_C(TsDBA connection) : base(connection) { }

        /// <summary>The licences assigned to that user or group id itself.</summary>
        public ts_DataUserLicense_C(TsDBA connection, int userId)
            : base(connection, new LicenseFilter { UserIds = new[] { userId } }, null) { }

        /// <summary>The licences of the users and of the groups they belong to.</summary>
        public ts_DataUserLicense_C(TsDBA connection, IList<ts_DataUser> users)
            : base(connection, new LicenseFilter { UserIds = users.Select(u => u.UserID).ToArray(), WithGroups = true }, null) { }

        /// <summary>All assignments of these products.</summary>
        public ts_DataUserLicense_C(TsDBA connection, IEnumerable<JalbenoProduct> products)
            : base(connection, new LicenseFilter { Products = products.ToArray() }, null) { }

        private sealed class LicenseFilter : ts_DataFilter
        {
            public int[] UserIds { get; init; }
            public bool WithGroups { get; init; }
            public JalbenoProduct[] Products { get; init; }

            protected internal override void Apply(ts_Query q)
            {
                if (Products != null) q.In("Product", Products);
                if (UserIds == null) return;
                // A null id list adds no user condition. An empty list writes FALSE, so nothing
                // matches instead of producing an empty IN list.
                if (UserIds.Length == 0) { q.Where("FALSE"); return; }
                // Each id goes through q.P once; the joined text is then reused in both IN lists
                // below.
                var ids = string.Join(", ", UserIds.Select(id => q.P(id)));
                // With groups, a row matches when its UserId is one of the ids or a group that one
                // of them belongs to in UserGroupMembers. For example, for user 3 in group 10, the
                // rows of 3 and of 10 both match.
                q.Where(WithGroups
                    ? $"{q.C("UserId")} IN ({ids}) OR {q.C("UserId")} IN (SELECT {q.C("UserGroupId", "UserGroupMembers")} FROM {q.T("UserGroupMembers")} WHERE {q.C("UserId", "UserGroupMembers")} IN ({ids}))"
                    : $"{q.C("UserId")} IN ({ids})");
            }
        }
    }
}
