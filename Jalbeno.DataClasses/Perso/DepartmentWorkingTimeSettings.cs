using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The working times of a department: the day-time slots its shift presence is counted in, and the windows its
    /// shifts should begin in. Stored as XML per department (<see cref="ts_DataDepartment.DepartmentWorkingTimeSettings"/>).
    /// </summary>
    public class DepartmentWorkingTimeSettings
    {
        public List<DayTimePartitionPeriod> DayTimePartitionPeriods { get; set; } = new List<DayTimePartitionPeriod>();
        public List<DayTimePartitionPeriod> DefaultShiftBegins { get; set; } = new List<DayTimePartitionPeriod>();
        /// <summary>The department's break corridor lists, by the working minutes from which they apply.</summary>
        public List<PauseCorridorSettings> PauseCorridorLists { get; set; } = new List<PauseCorridorSettings>();

        /// <summary>The windows shifts should begin in.</summary>
        [XmlIgnore]
        public IList<TimeRange> DefaultShiftBeginPeriods => DefaultShiftBegins.Select(n => n.Period).ToList();

        /// <summary>Whether the time of day lies in a window shifts should begin in.</summary>
        public bool IsInDefaultShiftPeriod(DateTime start) => DefaultShiftBegins.Any(n => n.Contains(start.TimeOfDay));

        /// <summary>The day-time slot the time of day falls in; null when none does.</summary>
        public DayTimePartitionPeriod GetBackAndColorByTime(DateTime time) => DayTimePartitionPeriods.FirstOrDefault(n => n.Contains(time.TimeOfDay));
    }
}
