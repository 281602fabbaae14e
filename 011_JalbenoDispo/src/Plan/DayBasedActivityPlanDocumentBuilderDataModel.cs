using System;
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>What a day based plan run loads before it fills the document (DayBasedActivityPlanDocumentBuilder.LoadModel).</summary>
    public class DayBasedActivityPlanDocumentBuilderDataModel
    {
        public MasterPlanConverterSettings Settings { get; set; }
        /// <summary>The activities (MasterPlanActivityModel) and the absences shown.</summary>
        public IEnumerable<IAppointment> Appointments { get; set; }
        /// <summary>All absences of the period, not narrowed by the plan's filters.</summary>
        public IList<ts_DataPersStatus> UnfilteredPersStatus { get; set; }
        public Dictionary<DateTime, List<ts_DataPersStatus>> PersonStatusByDate { get; set; }
        public IDictionary<DateTime, ts_DataCalendar> CalendarByDate { get; set; }
        /// <summary>Changes since this point are highlighted.</summary>
        public DateTime? HistorySince { get; set; }
        public IList<ts_DataTravelStep> TravelSteps { get; set; }
        public IList<ts_DataTravelStep> ProductionTravelSteps { get; set; }
        /// <summary>The casts overlapping the production's activities, by day (production plan check).</summary>
        public IDictionary<DateTime, List<ICast>> ProductionPlanOverlappings { get; set; }
    }
}
