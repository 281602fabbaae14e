/*
 * Collection of daily schedule sections, built from a connection alone or for a single section id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataDailyScheduleSections_C : ts_DataBase_C<ts_DataDailyScheduleSections>
    {
        public ts_DataDailyScheduleSections_C(TsDBA connection) : base(connection) { }
        public ts_DataDailyScheduleSections_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
