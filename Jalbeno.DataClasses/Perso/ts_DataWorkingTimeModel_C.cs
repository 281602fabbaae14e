/*
 * Collection of working cycles read through a connection, either unfiltered or for a single cycle
 * key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataWorkingTimeModel_C : ts_DataBase_C<ts_DataWorkingTimeModel>
    {
        public ts_DataWorkingTimeModel_C(TsDBA connection) : base(connection) { }
        public ts_DataWorkingTimeModel_C(TsDBA connection, int workingTimeModelId) : base(connection, workingTimeModelId) { }
    }
}
