using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// The filter of a plan column resolved once per plan run: its stages and activity types from the tree node names,
    /// its time window, the persons and genres it narrows to.
    /// </summary>
    public class MasterPlanColumnSetting
    {
        public MasterPlanColumnSetting(ts_DataPlanColumn column)
        {
            var stageNames = column.StageNodes?.Count > 0 ? column.StageNodes : null;
            Stages = stageNames != null ? TreeViewHelper.GetStagesByNames(stageNames) : column.Stages?.Count > 0 ? column.Stages : null;
            AllStages = column.NegateLocationFilter;
            var categoryNames = column.CategoryNodes?.Count > 0 ? column.CategoryNodes : null;
            Categories = categoryNames != null ? TreeViewHelper.GetAuffTypesByNames(categoryNames) : null;
            StageRehearsalTypes = (categoryNames != null ? TreeViewHelper.GetStageRehearsalActivityTypes(categoryNames) : null) ?? new List<ts_DataActivityType>();
            UseTimeSplitting = column.TimeOfDayStartFilter.HasValue || column.TimeOfDayEndFilter.HasValue;
            FromTime = ts_DateTime.BaseDatePeriod.Start.Add(column.TimeOfDayStartFilter?.TimeOfDay ?? TimeSpan.Zero);
            ToTime = ts_DateTime.BaseDatePeriod.Start.Add(column.TimeOfDayEndFilter?.TimeOfDay ?? TimeSpan.Zero);
            IsColumnWithoutActivities = column.IsColumnWithoutActivities;
        }

        /// <summary>The stages of the column (null: all); with AllStages the column shows all other stages.</summary>
        public IList<ts_DataLocation> Stages { get; }
        public bool AllStages { get; }
        /// <summary>The activity types of the column (null: all).</summary>
        public IList<ts_DataActivityType> Categories { get; }
        /// <summary>The types counted as stage rehearsal among them, shown also beyond the rehearsal stages.</summary>
        public IList<ts_DataActivityType> StageRehearsalTypes { get; }
        /// <summary>The genres of the column (null: all; the column keeps no genre filter).</summary>
        public IList<ts_DataGenre> Genres { get; }
        /// <summary>The persons the column narrows to (none: no narrowing; the column keeps no person filter).</summary>
        public IList<ts_DataPerson> Persons { get; } = new List<ts_DataPerson>();
        /// <summary>Only activities starting in the time window (FromTime to ToTime on the base date; ToTime midnight: open end).</summary>
        public bool UseTimeSplitting { get; }
        public DateTime FromTime { get; }
        public DateTime ToTime { get; }
        /// <summary>Activities on stages away from home are not held to the time window (the column keeps no such flag).</summary>
        public bool IgnoreTimesOnForeignStages { get; }
        public bool IsColumnWithoutActivities { get; }
    }
}
