using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of ArtisticDutyRosterValidator the first commit lacks: the warnings of a day.
    public partial class ArtisticDutyRosterValidator
    {
        /// <summary>
        /// The weekly warnings of the week the day (a DutyDay or a Date) falls in: no free day, or no day the person
        /// could be free, when the manager's settings ask for them. Cached per contract and week.
        /// </summary>
        public IList<IDutyRosterEntryWarning> GetWarnings(ts_DataContractDepartment persoContract, object dutyDayOrDate)
        {
            var setting = (m_dutyRosterManager as DienstplanManager)?.ArtisticManagerSetting;
            if (setting == null || !setting.ShowNoFreeDayWarning)
                return new List<IDutyRosterEntryWarning>(0);

            var date = dutyDayOrDate is DutyDay dutyDay ? dutyDay.Date : ((Date)dutyDayOrDate).ToDateTime();
            var week = new YearWeek(date);
            if (!m_warningsCache.TryGetValue(persoContract, out var weeks))
                m_warningsCache[persoContract] = weeks = new Dictionary<YearWeek, List<IDutyRosterEntryWarning>>();
            if (weeks.TryGetValue(week, out var cached))
                return cached;

            var warnings = new List<IDutyRosterEntryWarning>();
            var data = m_dutyRosterManager.GetDutyRosterRow(persoContract);
            GetNoFreeDayWarning(persoContract, week, data, warnings, setting.ShowCompensatedWeeks);
            GetFullWeekWarning(persoContract, week, data, warnings, setting.ShowCompensatedWeeks);

            weeks[week] = warnings;
            return warnings;
        }
    }
}
