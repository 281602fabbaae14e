/*
 * Holds the date range for a daily schedule plan and lazily loads person statuses for it.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core
{
    public class DailySchedulePlanConfiguration
    {
        public ts_DataDailySchedule DailySchedule { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Rebuilt on each read from Date and Days.
        /// </summary>
        public DatePeriod Period => new DatePeriod(new Date(Date), Days);
        public int Days { get; set; }
        private ts_DataPersStatus_C m_persStatusList;

        public IEnumerable<ts_DataPersStatus> GetPersStatus()
        {
            // Loaded once from the current connection, and later calls return the cached list even
            // after Date or Days change.
            return m_persStatusList ?? (m_persStatusList = new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter { Period = new Zeitraum(Date, Days) }, null));
        }
    }
}
