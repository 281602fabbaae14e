/*
 * Data shapes for plan listing: PlanData is one plan merged from its permission entries with a
 * public flag and an overall date range, and PlanScheduleDto is the declared item type of the
 * available-plans response.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Plan;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.ApiServer.SchedulePlans
{
    public class PlanData
    {
        public ts_DataPlanLayout? Plan { get; set; }
        public bool IsPublic { get; set; }
        /// <summary>
        /// Start and End are filled with the earliest start and the latest end across all
        /// permission entries of the plan.
        /// </summary>
        public DateOnly Start { get; set; }
        public DateOnly End { get; set; }
    }

    public class PlanScheduleDto
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public bool IsProductionRequired { get; set; }
        public ScheduleType Type { get; set; }
        public SchedulePeriodType SchedulePeriodType { get; set; }
        public int SchedulePeriodCount { get; set; }
        public DateOnly Start { get; set; }
        public DateOnly End { get; set; }
        public List<SimpleSeason> Seasons { get; set; }
    }
}
