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
        /// <summary>Roles of one of the productions.</summary>
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        /// <summary>Roles of one of the owner groups.</summary>
        public IEnumerable<ts_DataOwnerGroup> Owners { get; set; }
        /// <summary>Roles of one of the role types.</summary>
        public IEnumerable<ts_DataRoleType> RoleType { get; set; }
        /// <summary>true: production team roles only; false: none of them; null: all.</summary>
        public bool? ProductionTeam { get; set; }
        /// <summary>Also the demand rows a count-down created (roles tied to a count-down).</summary>
        public bool WithTechnicalCountDownDemandRows { get; set; } = true;
        /// <summary>With Season: only roles tied to the season (roles tied to no season are left out).</summary>
        public bool FilterBySeason { get; set; }
        /// <summary>Only roles published to the press (PresseSort neither 0 nor 999).</summary>
        public bool OnlyPublic { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (RoleIds != null) q.In("RoleId", RoleIds);
            if (Production != null) q.Equal("ProductionId", Production.ProductionId);
            if (Modul != null)
                q.Where($"{q.C("OwnerGroupId")} IN (SELECT {q.C("OwnerGroupId", "OwnerGroups", "OwnerGroup")} FROM {q.T("OwnerGroups", "OwnerGroup")} WHERE {q.C("Modul", "OwnerGroups", "OwnerGroup")} = {q.P((short)Modul.Value)})");
            if (Productions != null) q.In("ProductionId", Productions.Select(n => n.ProductionId));
            if (Owners != null) q.In("OwnerGroupId", Owners.Select(n => n.OwnerGroupId));
            if (RoleType != null) q.In("RoleTypeId", RoleType.Select(n => n.RoleTypeId));
            if (ProductionTeam != null) q.Where(ProductionTeam.Value ? q.C("IsProductionTeam") : $"NOT {q.C("IsProductionTeam")}");
            if (!WithTechnicalCountDownDemandRows) q.Where($"{q.C("CountDownId")} IS NULL");
            if (OnlyPublic) q.Where($"{q.C("PresseSort")} NOT IN (0, 999)");
            if (Season != null && FilterBySeason)
                q.Where($"{q.C("RoleId")} IN (SELECT {q.C("RoleId", "RoleSeasons", "RoleSeason")} FROM {q.T("RoleSeasons", "RoleSeason")} WHERE {q.C("SeasonId", "RoleSeasons", "RoleSeason")} = {q.P(Season.SeasonId)})");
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
