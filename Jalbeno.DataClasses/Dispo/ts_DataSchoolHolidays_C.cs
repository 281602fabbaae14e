/*
 * A typed list of SchoolHolidays rows, built through the base list constructors; one constructor
 * takes a single primary key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSchoolHolidays_C : ts_DataBase_C<ts_DataSchoolHolidays>
    {
        public ts_DataSchoolHolidays_C(TsDBA connection) : base(connection) { }
        public ts_DataSchoolHolidays_C(TsDBA connection, int schoolHolidaysId) : base(connection, schoolHolidaysId) { }
    }
}
