using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSeason_C : ts_DataBase_C<ts_DataSeason>
    {
        public ts_DataSeason_C(TsDBA connection) : base(connection) { }
        public ts_DataSeason_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The seasons overlapping the period (touching counts), in order of their start.</summary>
        public static IList<ts_DataSeason> GetOverlappingSeasons(Zeitraum period)
            => ts_evt.DataCache.GetMasterDataList<ts_DataSeason_C, ts_DataSeason>().Where(n => n.Period.OverlapsWith(period)).OrderBy(n => n.Start).ToList();
    }
}
