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

        protected internal override void Apply(ts_Query q)
        {
            if (CastIds != null) q.In("CastId", CastIds);
            if (ActivityId != null) q.Equal("ActivityId", ActivityId);
            if (RoleId != null) q.Equal("RoleId", RoleId);
            if (!string.IsNullOrWhiteSpace(PersonIds))
                q.In("PersonId", PersonIds.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries).Select(int.Parse));
            if (!WithCover) q.Where($"NOT {q.C("IsCover")}");
            if (!WithCanceledCast) q.Where($"NOT {q.C("IsCanceled")}");
            q.OrderBy = $"{q.C("GroupPosition")}, {q.C("CastId")}";
        }
    }
}
