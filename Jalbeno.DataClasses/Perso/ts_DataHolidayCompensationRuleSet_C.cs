/*
 * Collection of holiday compensation rule sets; the cached lookup in
 * ts_DataPersoParameter.HolidayCompensationRuleSet is typed on this class.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataHolidayCompensationRuleSet_C : ts_DataBase_C<ts_DataHolidayCompensationRuleSet>
    {
        public ts_DataHolidayCompensationRuleSet_C(TsDBA connection) : base(connection) { }
        public ts_DataHolidayCompensationRuleSet_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
