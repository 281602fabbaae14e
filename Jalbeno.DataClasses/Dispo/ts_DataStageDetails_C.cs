/*
 * A typed list of StageDetails rows; the single-key constructor takes a location id, which is the
 * table's primary key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataStageDetails_C : ts_DataBase_C<ts_DataStageDetails>
    {
        public ts_DataStageDetails_C(TsDBA connection) : base(connection) { }
        public ts_DataStageDetails_C(TsDBA connection, int locationId) : base(connection, locationId) { }
    }
}
