using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCast_C : ts_DataBase_C<ts_DataCast>
    {
        /// <summary>An empty list for new casts (nothing is read).</summary>
        public ts_DataCast_C(TsDBA connection) : base(connection, false) { }
        public ts_DataCast_C(TsDBA connection, int castId) : base(connection, castId) { }
        public ts_DataCast_C(TsDBA connection, CastFilter filter) : base(connection, filter, null) { }
        public ts_DataCast_C(TsDBA connection, CastFilter filter, ts_DataUser userContext) : base(connection, filter, userContext) { }

        /// <summary>A new cast of the role in the activity.</summary>
        public ts_DataCast GetNew(ts_DataActivity activity, ts_DataRole role)
        {
            var cast = GetNew();
            cast.ActivityId = activity.ActivityId;
            cast.RoleId = role.RoleId;
            cast.UserContext = UserContext;
            return cast;
        }

        /// <summary>
        /// The user sees a cast when it may read the activity, has cast rights on the role's owner group and, for a
        /// secret cast, full secret-cast rights there.
        /// </summary>
        protected override void ApplyUserContext(ts_Query q, ts_DataFilter filter)
        {
            string RoleIn(IList<int> groups) => groups.Count == 0 ? "FALSE"
                : $"{q.C("RoleId")} IN (SELECT {q.C("RoleId", "Roles", "Role")} FROM {q.T("Roles", "Role")} WHERE {q.C("OwnerGroupId", "Roles", "Role")} IN ({string.Join(", ", groups.Select(g => q.P(g)))}))";
            var activities = $"{q.T("Activities", "Activity")} a";
            var readable = ts_DataActivity_C.ReadableCondition(q, UserContext, "a." + q.C("ProductionId", "Activities", "Activity"), "a." + q.C("IsSecret", "Activities", "Activity"));
            q.Where($"{q.C("ActivityId")} IN (SELECT a.{q.C("ActivityId", "Activities", "Activity")} FROM {activities} WHERE {readable})");
            q.Where(RoleIn(UserContext.GetOwnerGroupIds(ts_DataPermission.ts_PermissionArea.Cast)));
            var secret = UserContext.GetOwnerGroupIds(ts_DataPermission.ts_PermissionArea.SecretCastData, o => ((CastDataPermissions)o).IsFlaggedWith(CastDataPermissions.FullSecretCastData));
            q.Where($"NOT {q.C("IsSecret")} OR {RoleIn(secret)}");
        }
    }
}
