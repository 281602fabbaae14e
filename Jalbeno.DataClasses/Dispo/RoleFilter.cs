using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Selects roles by key, production or the module of their owner group.</summary>
    public class RoleFilter : ts_DataFilter
    {
        public IEnumerable<int> RoleIds { get; set; }
        public ts_DataProduction Production { get; set; }
        public ts_Module? Modul { get; set; }
        /// <summary>Roles of the season, and roles not tied to any season.</summary>
        public ts_DataSeason Season { get; set; }
        /// <summary>Roles asking for one of these qualifications, and roles asking for none.</summary>
        public IEnumerable<ts_DataQualification> Qualifications { get; set; }
        public bool ShowInactive { get; set; } = true;

        protected internal override void Apply(ts_Query q)
        {
            if (RoleIds != null) q.In("RoleId", RoleIds);
            if (Production != null) q.Equal("ProductionId", Production.ProductionId);
            if (Modul != null)
                q.Where($"{q.C("OwnerGroupId")} IN (SELECT {q.C("OwnerGroupId", "OwnerGroups", "OwnerGroup")} FROM {q.T("OwnerGroups", "OwnerGroup")} WHERE {q.C("Modul", "OwnerGroups", "OwnerGroup")} = {q.P((short)Modul.Value)})");
            if (Season != null)
            {
                string S(string c) => q.C(c, "RoleSeasons", "RoleSeason");
                var seasons = q.T("RoleSeasons", "RoleSeason");
                q.Where($"{q.C("RoleId")} NOT IN (SELECT {S("RoleId")} FROM {seasons}) OR {q.C("RoleId")} IN (SELECT {S("RoleId")} FROM {seasons} WHERE {S("SeasonId")} = {q.P(Season.SeasonId)})");
            }
            if (Qualifications != null)
            {
                string Qr(string c) => q.C(c, "QualificationRoles", "QualificationRole");
                var table = q.T("QualificationRoles", "QualificationRole");
                var ids = Qualifications.Select(n => n.QualificationId).ToList();
                var any = ids.Count == 0 ? "" : $" OR {q.C("RoleId")} IN (SELECT {Qr("RoleId")} FROM {table} WHERE {Qr("QualificationId")} IN ({string.Join(", ", ids.Select(i => q.P(i)))}))";
                q.Where($"{q.C("RoleId")} NOT IN (SELECT {Qr("RoleId")} FROM {table}){any}");
            }
            if (!ShowInactive) q.Where($"NOT {q.C("IsInactive")}");
            q.OrderBy = $"{q.C("Pos")}, {q.C("RoleId")}";
        }
    }
}
