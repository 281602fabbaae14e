/*
 * Builds a production's summary row for the project plan from rows gathered by the caller. The
 * list is kept as passed, and start and end are recomputed from it on each read, so rows added to
 * it later still widen the span.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>A production's summary row of the project plan: it spans its rows, or the period when it has none.</summary>
    public class ProductionSeasonTask : IProductionTask
    {
        public ProductionSeasonTask(ts_DataProduction production, List<IProductionTask> tasks, DatePeriod period)
        {
            Production = production;
            Tasks = tasks;
            Period = period;
        }

        public ts_DataProduction Production { get; }
        public List<IProductionTask> Tasks { get; }
        public DatePeriod Period { get; }

        /// <summary>
        /// With rows, the span runs from the earliest row start to the latest row end, e.g. rows of
        /// 3–5 and 4–9 March give 3–9 March; an empty list falls back to the period's days.
        /// </summary>
        public DateTime StartDateTime => Tasks.Count == 0 ? Period.Start.ToDateTime() : Tasks.Min(n => n.StartDateTime);
        public DateTime EndDateTime => Tasks.Count == 0 ? Period.End.ToDateTime() : Tasks.Max(n => n.EndDateTime);
        public DateTime StartDate => StartDateTime.Date;
        public DateTime EndDate => EndDateTime.Date;
        public ts_DataProjectTaskType ProjectTaskType => null;

        public override string ToString() => Production.ToString();
    }
}
