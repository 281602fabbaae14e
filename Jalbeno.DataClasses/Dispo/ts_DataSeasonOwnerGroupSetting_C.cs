/*
 * A typed list of SeasonOwnerGroupSettings rows. The season constructor passes a private filter
 * that limits the query to that season's id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSeasonOwnerGroupSetting_C : ts_DataBase_C<ts_DataSeasonOwnerGroupSetting>
    {
        public ts_DataSeasonOwnerGroupSetting_C(TsDBA connection) : base(connection) { }

        /// <summary>The settings of the owner groups in one season.</summary>
        public ts_DataSeasonOwnerGroupSetting_C(TsDBA connection, ts_DataSeason season)
            : base(connection, new SeasonFilter { SeasonId = season.SeasonId }, null) { }

        private sealed class SeasonFilter : ts_DataFilter
        {
            public int SeasonId { get; init; }

            protected internal override void Apply(ts_Query q) => q.Equal("SeasonId", SeasonId);
        }
    }
}
