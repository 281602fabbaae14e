/*
 * Typed collection of subscriptions. Besides the plain and id constructors, the seasons
 * constructor builds a ColumnFilter on SeasonId from each season's key and hands it to the base
 * collection. A null seasons sequence makes Select throw before the base is reached.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSubscription_C : ts_DataBase_C<ts_DataSubscription>
    {
        public ts_DataSubscription_C(TsDBA connection) : base(connection) { }
        public ts_DataSubscription_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The subscriptions of the seasons.</summary>
        public ts_DataSubscription_C(TsDBA connection, IEnumerable<ts_DataSeason> seasons)
            : base(connection, new ColumnFilter("SeasonId", seasons.Select(s => (object)s.SeasonId)), null) { }
    }
}
