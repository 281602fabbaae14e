using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivity_C : ts_DataBase_C<ts_DataActivity>
    {
        public ts_DataActivity_C(TsDBA connection) : base(connection) { }
        public ts_DataActivity_C(TsDBA connection, int activityId) : base(connection, activityId) { }
        public ts_DataActivity_C(TsDBA connection, ActivityFilter filter) : base(connection, filter, null) { }
        public ts_DataActivity_C(TsDBA connection, ActivityFilter filter, ts_DataUser userContext) : base(connection, filter, userContext) { }
        /// <summary>The activities matching all the filters.</summary>
        public ts_DataActivity_C(TsDBA connection, System.Collections.Generic.IEnumerable<ActivityFilter> filters) : base(connection, new AllFilters(filters), null) { }

        private sealed class AllFilters : ts_DataFilter
        {
            private readonly System.Collections.Generic.List<ActivityFilter> m_filters;
            public AllFilters(System.Collections.Generic.IEnumerable<ActivityFilter> filters) { m_filters = new System.Collections.Generic.List<ActivityFilter>(filters); }
            protected internal override void Apply(ts_Query query) { foreach (var f in m_filters) f.Apply(query); }
        }

        /// <summary>Without ShowActivitiesWithoutRights the user sees the activities readable to it (see <see cref="ReadableCondition"/>).</summary>
        protected override void ApplyUserContext(ts_Query query, ts_DataFilter filter)
        {
            if (filter is ActivityFilter { ShowActivitiesWithoutRights: true }) return;
            query.Where(ReadableCondition(query, UserContext, query.C("ProductionId"), query.C("IsSecret")));
        }

        /// <summary>
        /// An activity is readable when its production's owner group gives the user activity-data rights; a secret
        /// one only when those rights include secret data.
        /// </summary>
        internal static string ReadableCondition(ts_Query q, ts_DataUser user, string productionIdColumn, string isSecretColumn)
        {
            string InGroups(System.Collections.Generic.IList<int> groups)
                => groups.Count == 0 ? "FALSE"
                : $"{productionIdColumn} IN (SELECT {q.C("ProductionId", "Productions", "Production")} FROM {q.T("Productions", "Production")} WHERE {q.C("OwnerGroupId", "Productions", "Production")} IN ({string.Join(", ", System.Linq.Enumerable.Select(groups, g => q.P(g)))}))";
            var all = user.GetOwnerGroupIds(ts_DataPermission.ts_PermissionArea.ActivityData);
            var secret = user.GetOwnerGroupIds(ts_DataPermission.ts_PermissionArea.ActivityData, o => ((ActivityDataPermissions)o).IsFlaggedWith(ActivityDataPermissions.SecretContactData));
            return $"{InGroups(secret)} OR (NOT {isSecretColumn} AND {InGroups(all)})";
        }

        /// <summary>Preload hint for the costs of the activities; they are read on first use anyway.</summary>
        public void LoadCosts() { }

        /// <summary>Reads the casts of the activities that the filter selects, at once, and sets them as the activities' casts.</summary>
        public void LoadBesetzungData(CastFilter filter)
        {
            var activities = System.Linq.Enumerable.ToList(this);
            if (activities.Count == 0) return;
            filter.ActivityIds = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(activities, n => n.ActivityId));
            var casts = System.Linq.Enumerable.ToLookup(new ts_DataCast_C(Connection, filter), n => n.ActivityId);
            foreach (var activity in activities) activity.Cast = System.Linq.Enumerable.ToList(casts[activity.ActivityId]);
        }

        /// <summary>The productions of the activities, read at once and kept in the data cache (with their time flows, fields and seasons read too, when asked).</summary>
        public ts_DataProduction_C LoadStuecke(bool withTimeFlows = false, bool withFields = false, bool withSeasons = false)
        {
            var productions = new ts_DataProduction_C(Connection, System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(this, n => n.ProductionId)));
            Global.ts_evt.DataCache.AddRangeDataClass(productions);
            foreach (var p in productions)
            {
                if (withTimeFlows) _ = p.ProductionTimeFlows;
                if (withFields) _ = p.ProductionFields;
                if (withSeasons) _ = p.ProductionSeasons;
            }
            return productions;
        }

        /// <summary>Reads the sub-activities (countdowns) of the activities into them; the list is fixed to its items.</summary>
        public static void LoadSubActivities(ref System.Collections.Generic.IEnumerable<ts_DataActivity> activities)
        {
            activities = System.Linq.Enumerable.ToList(activities);
            foreach (var activity in activities) _ = activity.Countdowns;
        }
    }
}
