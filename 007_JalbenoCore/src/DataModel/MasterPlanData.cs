/*
 * Carries the inputs a master plan needs: base date, period, status list and production persons
 * and cast. The constructor sets those five. The remaining properties are filled in afterwards by
 * their users.
 */
using System;
using Jalbeno.Framework.Annotations;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.DataModel
{
    public class MasterPlanData
    {
        public MasterPlanData(DateTime baseDate, Zeitraum period, IList<ts_DataPersStatus> statusList, IEnumerable<ts_DataPerson> productionPlanPersons, IList<ICast> productionPlanCast)
        {
            BaseDate = baseDate;
            Period = period;
            StatusList = statusList;
            ProductionplanPersons = productionPlanPersons;
            ProductionPlanCast = productionPlanCast;
        }

        public DateTime BaseDate { get; set; }
        public Zeitraum Period { get; set; }
        public IList<ts_DataPersStatus> StatusList { get; set; }
        public IEnumerable<ts_DataPerson> ProductionplanPersons { get; set; }
        public IList<ICast> ProductionPlanCast { get; set; }
        /// <summary>
        /// Not set by the constructor; this and ActivityCount keep their defaults (null and 0)
        /// until assigned.
        /// </summary>
        public IEnumerable<ts_DataPersStatus> AllPersStatus { get; set; }
        public double ActivityCount { get; set; }
        /// <summary>
        /// Either travel-step sequence may be null, so readers must check before enumerating.
        /// </summary>
        [CanBeNull] public IEnumerable<ts_DataTravelStep> TravelSteps { get; set; }
        [CanBeNull] public IEnumerable<ts_DataTravelStep> ProductionTravelSteps { get; set; }
    }
}
