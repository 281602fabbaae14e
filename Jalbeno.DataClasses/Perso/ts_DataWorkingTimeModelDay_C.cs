/*
 * Collection of working cycle days read through a connection: unfiltered, by one day's key, or all
 * days of one cycle; the cycle loads its days through the last constructor and then sorts them by
 * DayIndex.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataWorkingTimeModelDay_C : ts_DataBase_C<ts_DataWorkingTimeModelDay>
    {
        public ts_DataWorkingTimeModelDay_C(TsDBA connection) : base(connection) { }
        public ts_DataWorkingTimeModelDay_C(TsDBA connection, int workingTimeModelDayId) : base(connection, workingTimeModelDayId) { }
        public ts_DataWorkingTimeModelDay_C(TsDBA connection, ts_DataWorkingTimeModel model) : base(connection, new ByColumn("WorkingTimeModelId", model.WorkingTimeModelId), null) { }
    }
}
