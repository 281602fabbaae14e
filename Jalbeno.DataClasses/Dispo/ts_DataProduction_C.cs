using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProduction_C : ts_DataBase_C<ts_DataProduction>
    {
        public ts_DataProduction_C(TsDBA connection) : base(connection) { }
        public ts_DataProduction_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataProduction_C(TsDBA connection, System.Collections.Generic.IEnumerable<int> productionIds) : base(connection, productionIds) { }

        /// <summary>The roles of the productions, of the owner groups and role types given (all when null), kept in the data cache.</summary>
        public ts_DataRole_C LoadRoles(System.Collections.Generic.IEnumerable<ts_DataOwnerGroup> ownerGroups, System.Collections.Generic.IEnumerable<ts_DataRoleType> roleTypes, bool withInactive = true)
        {
            var roles = new ts_DataRole_C(Connection, new RolesOfProductions(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(this, n => n.ProductionId)),
                ownerGroups == null ? null : System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(ownerGroups, n => n.OwnerGroupId)),
                roleTypes == null ? null : System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(roleTypes, n => n.RoleTypeId)), withInactive));
            Global.ts_evt.DataCache.AddRangeDataClass(roles);
            return roles;
        }

        /// <summary>The production daily jobs belong to: the first virtual production (null when there is none).</summary>
        public static ts_DataProduction GetDailyTaskProduction()
            => System.Linq.Enumerable.FirstOrDefault(new ts_DataProduction_C(Global.ts_evt.aktConnection, new ByColumn("ProductionType", (byte)ProductionType.Virtuell), null));
        private ts_DataProduction_C(TsDBA connection, ts_DataFilter filter, ts_DataUser user) : base(connection, filter, user) { }

        /// <summary>
        /// The production solo rehearsals are booked on: the first production (by key) holding an activity whose type is
        /// of the category SoloRehearsal (null when there is none). The tree gives no rule; this is the plainest the
        /// schedule view's "only soli rehearsals" filter implies.
        /// </summary>
        public static ts_DataProduction GetSoliRehearsalProduction()
            => System.Linq.Enumerable.FirstOrDefault(new ts_DataProduction_C(Global.ts_evt.aktConnection, new SoliRehearsalProductions(), null));

        private sealed class SoliRehearsalProductions : ts_DataFilter
        {
            protected internal override void Apply(ts_Query q)
            {
                q.Where($"{q.C("ProductionId")} IN (SELECT a.{q.C("ProductionId", "Activities", "Activity")} FROM {q.T("Activities", "Activity")} a JOIN {q.T("ActivityTypes", "ActivityType")} t ON t.{q.C("ActivityTypeId", "ActivityTypes", "ActivityType")} = a.{q.C("ActivityTypeId", "Activities", "Activity")} WHERE t.{q.C("Category", "ActivityTypes", "ActivityType")} = {q.P((short)Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal)})");
                q.OrderBy = q.C("ProductionId");
            }
        }

        /// <summary>Preload hint for the cost units of the productions; they are read on first use anyway.</summary>
        public void LoadCostUnits() { }

        /// <summary>Preload hint for the details ("Stücke") of the productions; they are read on first use anyway.</summary>
        public void LoadStueckeDetails() { }

        /// <summary>Preload hint for the seasons of the productions; they are read on first use anyway.</summary>
        public void LoadSeasons() { }

        /// <summary>Preload hint for the time flows of the productions; they are read on first use anyway.</summary>
        public void LoadTimeFlows() { }

        /// <summary>Preload hint for the costs of the productions; they are read on first use anyway.</summary>
        public void LoadCosts() { }

        /// <summary>Preload hint for the premieres of the productions; they are read on first use anyway.</summary>
        public void LoadPremieres() { }

        /// <summary>Preload hint for the activities of the productions the filter selects; they are read on first use anyway.</summary>
        public void LoadActivities(ActivityFilter filter) { }

        /// <summary>The activities of the productions that the filter selects (the filter itself is left as it is).</summary>
        public static ts_DataActivity_C LoadActivities(System.Collections.Generic.IEnumerable<ts_DataProduction> productions, ActivityFilter filter)
        {
            var productionFilter = (ActivityFilter)filter.Clone();
            productionFilter.Productions = System.Linq.Enumerable.ToList(productions);
            return new ts_DataActivity_C(Global.ts_evt.aktConnection, productionFilter);
        }

        /// <summary>Preload hint for the department information of the productions; it is read on first use anyway.</summary>
        public void LoadDepartmenInfos() { }

        /// <summary>Reads the bonuses of the productions at once.</summary>
        public void LoadProductionBonus()
        {
            if (Count == 0 || Connection == null) return;
            var byProduction = System.Linq.Enumerable.ToLookup(new Budget.ts_DataProductionBonus_C(Connection, new ColumnFilter("ProductionId", System.Linq.Enumerable.Cast<object>(System.Linq.Enumerable.Select(this, n => n.ProductionId)))), n => n.ProductionId);
            foreach (var production in this) production.LoadedBonus = System.Linq.Enumerable.ToList(byProduction[production.ProductionId]);
        }

        private sealed class RolesOfProductions : ts_DataFilter
        {
            private readonly System.Collections.Generic.List<int> m_productions, m_groups, m_types;
            private readonly bool m_withInactive;
            public RolesOfProductions(System.Collections.Generic.List<int> productions, System.Collections.Generic.List<int> groups, System.Collections.Generic.List<int> types, bool withInactive)
            { m_productions = productions; m_groups = groups; m_types = types; m_withInactive = withInactive; }
            protected internal override void Apply(ts_Query q)
            {
                q.In("ProductionId", m_productions);
                if (m_groups != null) q.In("OwnerGroupId", m_groups);
                if (m_types != null) q.In("RoleTypeId", m_types);
                if (!m_withInactive) q.Where($"NOT {q.C("IsInactive")}");
                q.OrderBy = $"{q.C("Pos")}, {q.C("RoleId")}";
            }
        }
        public ts_DataProduction_C(TsDBA connection, ProductionFilter filter) : base(connection, filter, null) { }
        public ts_DataProduction_C(TsDBA connection, ProductionFilter filter, ts_DataUser userContext) : base(connection, filter, userContext) { }
    }
}
