using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// Selects basic casts by role, production, person, understudy position and time (a season or a period the
    /// basic cast's own period overlaps). OnlyPublished leaves secret basic casts out. Unset criteria select all.
    /// </summary>
    public class BasicCastFilter : ts_DataFilter
    {
        public IEnumerable<ts_DataRole> Roles { get; set; }
        public ts_DataRole Role { get; set; }
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        public ts_DataProduction Production { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        public IEnumerable<ts_DataSeason> Seasons { get; set; }
        public ts_DataSeason Season { get; set; }
        public Zeitraum? Period { get; set; }
        public int? FromUnderstudyPosition { get; set; }
        public int? UpToUnderstudyPosition { get; set; }
        public bool OnlyPublished { get; set; }
        /// <summary>Only the entries at this group position (the n-th person of the role).</summary>
        public int? CastSort { get; set; }
        /// <summary>Basic casts of roles of one of the owner groups.</summary>
        public IEnumerable<Jalbeno.DataClasses.Security.ts_DataOwnerGroup> OwnerGroups { get; set; }
        /// <summary>BasicCast: the first cast (understudy position 1); First..Fourth: understudy position 1..4; None, ByRolePriReplCover: all.</summary>
        public BasicCastSelection? BasicCasts { get; set; }
        /// <summary>Read the casts' persons along (a hint, as ActivityFilter.Preload; persons are read on first use anyway).</summary>
        public bool PreLoadPersons { get; set; }
        /// <summary>Only the casts of performing roles (not of the production team).</summary>
        public bool OnlyPerformance { get; set; }
        /// <summary>Only the casts of roles of owner groups of the module.</summary>
        public ts_Module? Module { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            var roles = (Roles ?? Enumerable.Empty<ts_DataRole>()).Concat(Role == null ? new ts_DataRole[0] : new[] { Role }).Select(r => r.RoleId).ToList();
            if (Roles != null || Role != null) q.In("RoleId", roles);
            if (Productions != null || Production != null)
            {
                var productions = (Productions ?? Enumerable.Empty<ts_DataProduction>()).Concat(Production == null ? new ts_DataProduction[0] : new[] { Production }).Select(p => p.ProductionId).ToList();
                q.Where(productions.Count == 0 ? "FALSE"
                    : $"{q.C("RoleId")} IN (SELECT {q.C("RoleId", "Roles", "Role")} FROM {q.T("Roles", "Role")} WHERE {q.C("ProductionId", "Roles", "Role")} IN ({string.Join(", ", productions.Select(p => q.P(p)))}))");
            }
            if (Persons != null) q.In("PersonId", Persons.Select(p => p.PersonId));
            if (FromUnderstudyPosition != null) q.Where($"{q.C("UnderstudyPosition")} >= {q.P(FromUnderstudyPosition.Value)}");
            if (UpToUnderstudyPosition != null) q.Where($"{q.C("UnderstudyPosition")} <= {q.P(UpToUnderstudyPosition.Value)}");
            if (OnlyPublished) q.Where($"NOT {q.C("IsSecret")}");
            if (CastSort != null) q.Equal("GroupPosition", (short)CastSort.Value);
            if (OwnerGroups != null)
            {
                var groups = OwnerGroups.Select(n => n.OwnerGroupId).Distinct().ToList();
                q.Where(groups.Count == 0 ? "FALSE"
                    : $"{q.C("RoleId")} IN (SELECT {q.C("RoleId", "Roles", "Role")} FROM {q.T("Roles", "Role")} WHERE {q.C("OwnerGroupId", "Roles", "Role")} IN ({string.Join(", ", groups.Select(g => q.P(g)))}))");
            }
            if (OnlyPerformance)
                q.Where($"{q.C("RoleId")} IN (SELECT {q.C("RoleId", "Roles", "Role")} FROM {q.T("Roles", "Role")} WHERE NOT {q.C("IsProductionTeam", "Roles", "Role")})");
            if (Module != null)
                q.Where($"{q.C("RoleId")} IN (SELECT {q.C("RoleId", "Roles", "Role")} FROM {q.T("Roles", "Role")} WHERE {q.C("OwnerGroupId", "Roles", "Role")} IN "
                    + $"(SELECT {q.C("OwnerGroupId", "OwnerGroups", "OwnerGroup")} FROM {q.T("OwnerGroups", "OwnerGroup")} WHERE {q.C("Modul", "OwnerGroups", "OwnerGroup")} = {q.P((short)Module.Value)}))");
            if (BasicCasts is >= BasicCastSelection.BasicCast and <= BasicCastSelection.Fourth)
                q.Equal("UnderstudyPosition", BasicCasts == BasicCastSelection.BasicCast ? 1 : (int)BasicCasts - 1);
            var periods = (Seasons ?? Enumerable.Empty<ts_DataSeason>()).Concat(Season == null ? new ts_DataSeason[0] : new[] { Season }).Select(s => s.Period).ToList();
            if (Period != null) periods.Add(Period.Value);
            if (Seasons != null || Season != null || Period != null)
                q.Where(periods.Count == 0 ? "FALSE" : string.Join(" OR ", periods.Select(p =>
                    $"(({q.C("StartDate")} IS NULL OR {q.C("StartDate")} <= {q.P(p.End.Date)}) AND ({q.C("EndDate")} IS NULL OR {q.C("EndDate")} >= {q.P(p.Start.Date)}))")));
            q.OrderBy = $"{q.C("RoleId")}, {q.C("UnderstudyPosition")}, {q.C("GroupPosition")}";
        }
    }
}
