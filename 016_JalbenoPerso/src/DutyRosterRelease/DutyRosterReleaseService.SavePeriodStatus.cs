using System;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.DutyRosterRelease
{
    public partial class DutyRosterReleaseService : IDutyRosterReleaseService
    {
        /// <summary>
        /// Stores the status (and comment) of the department's period: the stored period with the same first and last day is
        /// updated, else a new one is added. A failed save throws, so the caller skips what follows the status change.
        /// </summary>
        public ts_DataDutyRosterPeriod SavePeriodStatus(ts_DataDepartment department, Zeitraum period, ts_DataDutyRosterPeriodStatus status, string comment = null)
        {
            var connection = DataClasses.Global.ts_evt.aktConnection;
            var item = new ts_DataDutyRosterPeriod_C(connection, new[] { department }, period, false)
                           .FirstOrDefault(p => p.Start == period.Start.Date && p.End == period.End.Date)
                       ?? new ts_DataDutyRosterPeriod { Connection = connection, DepartmentId = department.DepartmentId, Start = period.Start, End = period.End };
            item.Status = status;
            item.Comment = comment;
            if (!item.Save(out var message))
                throw new InvalidOperationException(message);
            return item;
        }
    }
}
