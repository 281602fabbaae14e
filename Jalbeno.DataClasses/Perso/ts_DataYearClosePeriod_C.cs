/*
 * Collection of year-close periods read through a connection, either unfiltered or for a single
 * period key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataYearClosePeriod_C : ts_DataBase_C<ts_DataYearClosePeriod>
    {
        public ts_DataYearClosePeriod_C(TsDBA connection) : base(connection) { }
        public ts_DataYearClosePeriod_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
