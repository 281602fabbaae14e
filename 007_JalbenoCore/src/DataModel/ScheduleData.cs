using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.DataModel
{
    /// <summary>
    /// Class to return several graphical elements.
    /// </summary>
    public class ScheduleData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleData"/> class.
        /// </summary>
        /// <param name="baseDate">The base date.</param>
        /// <param name="period">The period.</param>
        /// <param name="calender">The calender.</param>
        /// <param name="statusList">The status list.</param>
        public ScheduleData(System.DateTime baseDate, Zeitraum period, DayInfo calender, IList<ts_DataPersStatus> statusList)
            : this(baseDate, period, calender, statusList, new List<ts_DataTravelStep>(0), new List<ts_DataTravelStep>(0))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleData"/> class.
        /// </summary>
        /// <param name="baseDate">The base date.</param>
        /// <param name="period">The period.</param>
        /// <param name="calender">The calender.</param>
        /// <param name="statusList">The status list.</param>
        /// <param name="travelSteps">The travel list.</param>
        /// <param name="productionTravelSteps">The production travel Steps.</param>
        public ScheduleData(System.DateTime baseDate, Zeitraum period, DayInfo calender, IList<ts_DataPersStatus> statusList, List<ts_DataTravelStep> travelSteps, List<ts_DataTravelStep> productionTravelSteps)
        {
            // The short constructor hands over empty travel lists, so TravelSteps and
            // ProductionTravelSteps are never null after construction.
            this.BaseDate = baseDate;
            this.Period = period;
            this.Calender = calender;
            this.StatusList = statusList;
            this.TravelSteps = travelSteps;
            this.ProductionTravelSteps = productionTravelSteps;
        }

        /// <summary>
        /// Gets or sets the base date.
        /// </summary>
        /// <value>
        /// The base date.
        /// </value>
        public System.DateTime BaseDate { get; set; }

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        /// <value>
        /// The period.
        /// </value>
        public Zeitraum Period { get; set; }

        /// <summary>
        /// Gets or sets the calender.
        /// </summary>
        /// <value>
        /// The calender.
        /// </value>
        public DayInfo Calender { get; set; }

        /// <summary>
        /// Gets or sets the status list.
        /// </summary>
        /// <value>
        /// The status list.
        /// </value>
        public IList<ts_DataPersStatus> StatusList { get; set; }

        /// <summary>
        /// Gets or sets the travel list.
        /// </summary>
        /// <value>
        /// The travel list.
        /// </value>
        public IList<ts_DataTravelStep> TravelSteps { get; set; }

        /// <summary>
        /// Gets or sets the production travel list.
        /// </summary>
        /// <value>
        /// The production travel list.
        /// </value>
        public IList<ts_DataTravelStep> ProductionTravelSteps { get; set; }
    }
}
