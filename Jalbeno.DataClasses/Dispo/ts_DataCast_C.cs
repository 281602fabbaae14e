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
        /// <summary>Preload hint for the persons of the casts; they are read on first use anyway.</summary>
        public void LoadPersons(Global.PersonPreload preload = default) { }
        public ts_DataCast_C(TsDBA connection, CastFilter filter) : base(connection, filter, null) { }
        /// <summary>The casts staffing the technical job.</summary>
        public ts_DataCast_C(TsDBA connection, ts_DataTechnicalJob job) : base(connection, new ByColumn("ActivityJobId", job.TechnicalJobId), null) { }
        public ts_DataCast_C(TsDBA connection, CastFilter filter, ts_DataUser userContext) : base(connection, filter, userContext) { }

        /// <summary>The casts of the first table of a procedure's result (see TsDBA.PerformExecuteProcedureInTables).</summary>
        public ts_DataCast_C(TsDBA connection, System.Data.DataSet data) : base(connection, false)
        {
            if (data == null || data.Tables.Count == 0) return;
            using var reader = data.Tables[0].CreateDataReader();
            while (reader.Read())
            {
                var cast = new ts_DataCast();
                cast.Load(reader, connection);
                Add(cast);
            }
        }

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

        /// <summary>Per person and role the persons are cast in: (person id, role id, last performance, next performance).</summary>
        public static System.Collections.Generic.IEnumerable<System.Tuple<int, int, System.DateTime?, System.DateTime?>> GetRoleIdsFromCastWithLastPerformanceDate(
            System.Collections.Generic.IList<Personal.ts_DataPerson> persons, bool withInactives) => CastRepertoireQueries.CastRolesOfPersons(persons, withInactives);
        /// <summary>Per person cast in the role (in the period, when given): (person id, last performance, next performance).</summary>
        public static System.Collections.Generic.IEnumerable<System.Tuple<int, System.DateTime?, System.DateTime?>> GetPersonIdsFromCastWithLastPerformanceDate(
            ts_DataRole role, Jalbeno.Framework.Tools.DatePeriod? period) => CastRepertoireQueries.CastPersonsOfRole(role, period);
        /// <summary>How many activities of the production up to the day (of the types, when given) the contract was cast in.</summary>
        public static int GetCastCountByContractAndProduction(Personal.ts_DataContract contract, Jalbeno.Framework.Tools.Date until, ts_DataProduction production,
            System.Collections.Generic.IEnumerable<ts_DataActivityType> activityTypes) => CastRepertoireQueries.CastCount(contract, until, production, activityTypes);
        /// <summary>The cast time in minutes of the production's activities in the period (see <see cref="CastSumQueries"/>).</summary>
        public static int GetCastSum(ts_DataProduction production, Jalbeno.Framework.Tools.Zeitraum period, IEnumerable<int> activityTypeIds, IEnumerable<ts_Category> categories,
            IEnumerable<int> roleTypeIds, IEnumerable<int> contactCategoryIds, string personIds)
            => CastSumQueries.CastSum(production, period, activityTypeIds, categories, roleTypeIds, contactCategoryIds, personIds);
        /// <summary>As <see cref="GetCastSum"/> in hours, each person's cast in an activity counted as four hours.</summary>
        public static int GetCastSumFixed4Hours(ts_DataProduction production, Jalbeno.Framework.Tools.Zeitraum period, IEnumerable<int> activityTypeIds, IEnumerable<ts_Category> categories,
            IEnumerable<int> roleTypeIds, IEnumerable<int> contactCategoryIds, string personIds)
            => CastSumQueries.CastSumFixed4Hours(production, period, activityTypeIds, categories, roleTypeIds, contactCategoryIds, personIds);

        /// <summary>The activities of the casts, read at once and kept in the data cache.</summary>
        public ts_DataActivity_C LoadActivities(ActivityFilter.PreLoading preload = ActivityFilter.PreLoading.None)
        {
            var activities = new ts_DataActivity_C(Connection, new ActivityFilter { ActivityIds = this.Select(n => n.ActivityId).Distinct().ToList(), Preload = preload });
            Global.ts_evt.DataCache.AddRangeDataClass(activities);
            return activities;
        }

        /// <summary>As <see cref="LoadActivities(ActivityFilter.PreLoading)"/>, reading only the activities the user may see.</summary>
        public ts_DataActivity_C LoadActivities(ActivityFilter.PreLoading preload, Security.ts_DataUser userContext)
        {
            var activities = new ts_DataActivity_C(Connection, new ActivityFilter { ActivityIds = this.Select(n => n.ActivityId).Distinct().ToList(), Preload = preload }, userContext);
            Global.ts_evt.DataCache.AddRangeDataClass(activities);
            return activities;
        }

        /// <summary>The roles of the casts, read at once and kept in the data cache.</summary>
        public ts_DataRole_C LoadRoles()
        {
            var roles = new ts_DataRole_C(Connection, new RoleFilter { RoleIds = this.Select(n => n.RoleId).Distinct().ToList() });
            Global.ts_evt.DataCache.AddRangeDataClass(roles);
            return roles;
        }

        /// <summary>The performances in the period the person is cast in (not cancelled, neither the cast nor the activity; covers not counted).</summary>
        public static int GetCountOfScheduledPerformances(Personal.ts_DataPerson person, Jalbeno.Framework.Tools.Zeitraum period)
            => CountScheduledPerformances(new CastFilter { Person = person, Period = period, BaseCategorys = ts_DataActivityType_C.ts_BaseCategorys.Performance });

        /// <summary>The performances in the period cast under the contract (or its person without contract).</summary>
        public static int GetCountOfScheduledPerformances(Personal.ts_DataContract contract, Jalbeno.Framework.Tools.Zeitraum period)
            => CountScheduledPerformances(new CastFilter { ContractsOrPerson = new[] { contract }, Period = period, BaseCategorys = ts_DataActivityType_C.ts_BaseCategorys.Performance });

        private static int CountScheduledPerformances(CastFilter filter)
            => new ts_DataCast_C(Global.ts_evt.aktConnection, filter).Select(n => n.Activity).Where(a => a != null && a.ActivityType?.IsPerformance == true && !a.IsCanceled)
                .Select(a => a.ActivityId).Distinct().Count();
    }
}
