using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDutyRoster_C : ts_DataBase_C<ts_DataDutyRoster>
    {
        public ts_DataDutyRoster_C(TsDBA connection, int dutyRosterId) : base(connection, dutyRosterId) { }
        public ts_DataDutyRoster_C(TsDBA connection, DienstplanFilter filter) : base(connection, filter, null) { }
        public ts_DataDutyRoster_C(TsDBA connection, DienstplanFilter filter, Security.ts_DataUser userContext) : base(connection, filter, userContext) { }

        /// <summary>The loaded rows as duty days, in date order.</summary>
        public IEnumerable<DutyDay> GetDutyDays() => this.Select(n => new DutyDay(n));
    }
}
