/*
 * A typed list of RoleSeasons rows. The roles-and-season constructor hands the base class a
 * private filter, and the base class applies that filter to the query.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataRole_Season_C : ts_DataBase_C<ts_DataRole_Season>
    {
        public ts_DataRole_Season_C(TsDBA connection) : base(connection) { }

        /// <summary>The season rows of these roles, of one season (all seasons when null).</summary>
        public ts_DataRole_Season_C(TsDBA connection, IEnumerable<ts_DataRole> roles, ts_DataSeason season)
            : base(connection, new RoleSeasonFilter { RoleIds = roles.Select(r => r.RoleId).ToArray(), SeasonId = season?.SeasonId }, null) { }

        private sealed class RoleSeasonFilter : ts_DataFilter
        {
            public int[] RoleIds { get; init; }
            public int? SeasonId { get; init; }

            protected internal override void Apply(ts_Query q)
            {
                // RoleId must be one of the given ids. SeasonId is added only when set, so a null
                // season keeps every season of those roles.
                q.In("RoleId", RoleIds);
                if (SeasonId != null) q.Equal("SeasonId", SeasonId.Value);
            }
        }
    }
}
