using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Selects casts by key, activity, role or persons. Covers and canceled casts are left out unless asked for.
    /// </summary>
    public class CastFilter : ts_DataFilter
    {
        public CastFilter() { }
        public CastFilter(int castId) { CastIds = new[] { castId }; WithCover = true; WithCanceledCast = true; }
        public CastFilter(ts_DataActivity activity) { ActivityId = activity.ActivityId; }

        public IEnumerable<int> CastIds { get; set; }
        public int? ActivityId { get; set; }
        public int? RoleId { get; set; }
        /// <summary>Person keys separated by ',' ("1,2,3").</summary>
        public string PersonIds { get; set; }
        public bool WithCover { get; set; }
        public bool WithCanceledCast { get; set; }
        /// <summary>Casts on one of the contracts, or without contract for one of the contracts' persons.</summary>
        public IEnumerable<Personal.ts_DataContract> ContractsOrPerson { get; set; }
        /// <summary>Casts of activities starting in the period.</summary>
        public Jalbeno.Framework.Tools.Zeitraum? Period { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (CastIds != null) q.In("CastId", CastIds);
            if (ActivityId != null) q.Equal("ActivityId", ActivityId);
            if (RoleId != null) q.Equal("RoleId", RoleId);
            if (!string.IsNullOrWhiteSpace(PersonIds))
                q.In("PersonId", PersonIds.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries).Select(int.Parse));
            if (Period is Jalbeno.Framework.Tools.Zeitraum p)
                q.Where($"{q.C("ActivityId")} IN (SELECT {q.C("ActivityId", "Activities", "Activity")} FROM {q.T("Activities", "Activity")} WHERE {q.C("StartTime", "Activities", "Activity")} BETWEEN {q.P(p.Start)} AND {q.P(p.End)})");
            if (ContractsOrPerson != null)
            {
                var contracts = ContractsOrPerson.ToList();
                if (contracts.Count == 0) q.Where("FALSE");
                else q.Where($"{q.C("ContractId")} IN ({string.Join(", ", contracts.Select(c => q.P(c.ContractId)))}) OR {q.C("ContractId")} IS NULL AND {q.C("PersonId")} IN ({string.Join(", ", contracts.Select(c => c.PersonId).Distinct().Select(p => q.P(p)))})");
            }
            if (!WithCover) q.Where($"NOT {q.C("IsCover")}");
            if (!WithCanceledCast) q.Where($"NOT {q.C("IsCanceled")}");
            q.OrderBy = $"{q.C("GroupPosition")}, {q.C("CastId")}";
        }
    }
}
