using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>What a day (or cell) of a master plan shows besides its activities: calendar entry, absences, travel steps, production plan casts.</summary>
    public class MasterPlanDataModel
    {
        public DateTime BaseDate { get; set; }
        public Zeitraum PeriodToShow { get; set; }
        public ts_DataCalendar DayCalender { get; set; }
        public IList<IAppointment> Appointments { get; set; }
        public IList<ts_DataPersStatus> AllPersStatus { get; set; }
        public IEnumerable<ts_DataPersStatus> PersStatusList { get; set; }
        public IEnumerable<ts_DataTravelStep> TravelSteps { get; set; }
        public IEnumerable<ts_DataTravelStep> ProductionTravelSteps { get; set; }
        /// <summary>The activities counted since the start of the week (Monday) up to this day.</summary>
        public int ActivitiesSinceStartOfWeek { get; set; }
        public IList<ICast> ProductionPlanCast { get; set; }
        public IEnumerable<ts_DataPerson> ProductionplanPersons { get; set; }
    }
}
