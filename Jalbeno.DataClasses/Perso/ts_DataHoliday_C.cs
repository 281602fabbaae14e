/*
 * Collection of public holidays over a connection; the second constructor hands the base one
 * holiday key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataHoliday_C : ts_DataBase_C<ts_DataHoliday>
    {
        public ts_DataHoliday_C(TsDBA connection) : base(connection) { }
        public ts_DataHoliday_C(TsDBA connection, int holidayId) : base(connection, holidayId) { }
    }
}
