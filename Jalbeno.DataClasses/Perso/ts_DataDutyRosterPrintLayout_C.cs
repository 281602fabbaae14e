/*
 * Collection of duty roster print layouts over a connection; the second constructor also hands the
 * base one layout key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDutyRosterPrintLayout_C : ts_DataBase_C<ts_DataDutyRosterPrintLayout>
    {
        public ts_DataDutyRosterPrintLayout_C(TsDBA connection) : base(connection) { }
        public ts_DataDutyRosterPrintLayout_C(TsDBA connection, int layoutId) : base(connection, layoutId) { }
    }
}
