/*
 * Loads cast bonus rows, either all for a connection or, given a cast, only those whose CastId
 * equals that cast's key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCastBonus_C : ts_DataBase_C<ts_DataCastBonus>
    {
        public ts_DataCastBonus_C(TsDBA connection) : base(connection) { }
        /// <summary>The bonuses of the cast.</summary>
        public ts_DataCastBonus_C(TsDBA connection, ts_DataCast cast) : base(connection, new ByColumn("CastId", cast.CastId), null) { }
    }
}
