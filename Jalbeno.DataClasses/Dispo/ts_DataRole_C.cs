using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataRole_C : ts_DataBase_C<ts_DataRole>
    {
        public ts_DataRole_C(TsDBA connection) : base(connection) { }
        public ts_DataRole_C(TsDBA connection, int roleId) : base(connection, roleId) { }
        public ts_DataRole_C(TsDBA connection, RoleFilter filter) : base(connection, filter, null) { }

        /// <summary>
        /// The miscellaneous role of the production in the owner group (Roles.IsMisc); a new one (saved, of the first
        /// role type) when it has none.
        /// </summary>
        public static ts_DataRole GetOrCreateMiscRole(ts_DataProduction production, Security.ts_DataOwnerGroup ownerGroup)
        {
            var connection = Global.ts_evt.aktConnection;
            var role = System.Linq.Enumerable.FirstOrDefault(new ts_DataRole_C(connection, new RoleFilter { Production = production }),
                n => n.IsMisc && n.OwnerGroupId == ownerGroup.OwnerGroupId);
            if (role != null)
                return role;
            role = new ts_DataRole { Connection = connection, Name = "Diverses", ProductionId = production.ProductionId, OwnerGroupId = ownerGroup.OwnerGroupId, IsMisc = true,
                RoleTypeId = System.Linq.Enumerable.First(Global.ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>()).RoleTypeId };
            role.Save();
            return role;
        }

        /// <summary>Reads the seasons (RoleSeasons) of the roles at once, for IsInSeason.</summary>
        public void LoadRoleSeasons() => ReadSeasons(Connection, this);

        internal static void ReadSeasons(TsDBA connection, System.Collections.Generic.IList<ts_DataRole> roles)
        {
            foreach (var r in roles) r.SeasonIds = new System.Collections.Generic.HashSet<int>();
            if (roles.Count == 0 || connection == null) return;
            var q = new ts_Query(connection, connection.FindTable("RoleSeasons", "RoleSeason") ?? throw new System.InvalidOperationException("Table RoleSeasons not found."));
            q.In("RoleId", System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(roles, n => n.RoleId)));
            var byId = System.Linq.Enumerable.ToLookup(roles, n => n.RoleId);
            connection.ExecuteReader(q.ToSql(), (System.Data.IDataRecord r) =>
            {
                foreach (var role in byId[System.Convert.ToInt32(r["RoleId"])]) role.SeasonIds.Add(System.Convert.ToInt32(r["SeasonId"]));
            }, System.Data.CommandType.Text, q.Parameters.ToArray());
        }

        /// <summary>The productions of the roles, read at once and kept in the data cache.</summary>
        public ts_DataProduction_C LoadProductions()
        {
            var productions = new ts_DataProduction_C(Connection, System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(this, n => n.ProductionId)));
            Global.ts_evt.DataCache.AddRangeDataClass(productions);
            return productions;
        }

        /// <summary>Reads the position infos of these roles at once.</summary>
        public void LoadRolePositionInfos() => LoadRolePositionInfos(this);

        /// <summary>Reads the bonuses of the roles at once.</summary>
        public void LoadRoleBonus()
        {
            if (Count == 0 || Connection == null) return;
            var byRole = System.Linq.Enumerable.ToLookup(new ts_DataRoleBonus_C(Connection, new ColumnFilter("RoleId", System.Linq.Enumerable.Cast<object>(System.Linq.Enumerable.Select(this, n => n.RoleId)))), n => n.RoleId);
            foreach (var role in this) role.LoadedBonus = System.Linq.Enumerable.ToList(byRole[role.RoleId]);
        }
        internal ts_DataRole_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }

        /// <summary>The basic casts of the roles valid in the period, read at once and kept in the data cache.</summary>
        /// <summary>The basic casts of the roles in the season.</summary>
        public ts_DataBasicCast_C LoadBesetzungSoli(ts_DataSeason season) => LoadBesetzungSoli(new Jalbeno.Framework.Tools.DatePeriod(season.Period.Start, season.Period.End));

        public ts_DataBasicCast_C LoadBesetzungSoli(Jalbeno.Framework.Tools.DatePeriod period)
        {
            var casts = new ts_DataBasicCast_C(Connection, new Global.BasicCastFilter { Roles = this, Period = period.ToDate_DateTimePeriod() });
            Global.ts_evt.DataCache.AddRangeDataClass(casts);
            return casts;
        }

        /// <summary>Reads the position infos of the roles (each role reads its own on first use).</summary>
        public static void LoadRolePositionInfos(System.Collections.Generic.IList<ts_DataRole> roles)
        {
            foreach (var role in roles) _ = role.PositionInfoDictionary;
        }
    }
}
