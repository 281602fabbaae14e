using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of DienstplanManager the first commit lacks: its constructor, the tooltip of an entry and the
    // permission on an entry.
    public partial class DienstplanManager
    {
        /// <summary>The roster of the department; <see cref="GetManager"/> sets its validator.</summary>
        private DienstplanManager([NotNull] ts_DataDepartment department)
        {
            Department = department;
        }

        /// <summary>
        /// The tooltip of a roster entry: the day's note, the notes of its shifts and the activities it is cast in;
        /// empty without an entry.
        /// </summary>
        [NotNull]
        public string GetDutyRosterEntryToolTipText([CanBeNull] DutyDay entry)
        {
            if (entry == null)
                return string.Empty;
            return string.Empty
                .AddLine(entry.Note)
                .AddLine(entry.GetWorkShifts().Where(n => !string.IsNullOrEmpty(n.Note)).JoinToString("\r\n", n => n.Note))
                .AddLine(GetCostUnitWorkingTimeGroupedActivitiesString(entry));
        }

        /// <summary>Loads the roster for the period and roster type without sum formulas.</summary>
        public void LoadData(Zeitraum period, ts_DataRosterType art, System.DateTime startSumWeek) => LoadData(period, art, startSumWeek, null);

        /// <summary>Saves the entry as the roster saves its entries.</summary>
        public bool Save([NotNull] DutyDay entry) => Save(new List<DutyDay> { entry });

        /// <summary>The right of the current user on the entry's contract on its day.</summary>
        public GroupRight GetPermission([NotNull] DutyDay entry) => GetPermission(entry.Date, entry.Contract);
    }
}
