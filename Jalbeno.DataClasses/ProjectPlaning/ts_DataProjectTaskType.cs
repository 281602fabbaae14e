/*
 * Maps one row of the task-type table: each column property reads and writes its value by column
 * name through the base class's Get and Set. The related activity type is fetched from the shared
 * data cache on every access rather than stored, and the contained activity types are rebuilt from
 * a string column each time they are read.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>A kind of project task, possibly a milestone, possibly tied to an activity type (table ProjectTaskTypes).</summary>
    [ts_Table("ProjectTaskTypeId", "ProjectTaskTypes", "ProjectTaskType")]
    public class ts_DataProjectTaskType : ts_DataBase
    {
        public int ProjectTaskTypeId => Get<int>("ProjectTaskTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public bool IsMileStone { get => Get<bool>("IsMileStone"); set => Set("IsMileStone", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public int? ActivityTypeId { get => Get<int?>("ActivityTypeId"); set => Set("ActivityTypeId", value); }

        /// <summary>
        /// A null ActivityTypeId skips the cache lookup entirely and yields null.
        /// </summary>
        public ts_DataActivityType ActivityType => ActivityTypeId is int id
            ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(id) : null;

        /// <summary>The activity types the task type takes in besides its own.</summary>
        public ContainedActivityTypes ContainsActivities => new ContainedActivityTypes(Get<string>("ContainsActivityTypes"));

        public override string ToString() => Name;
    }
}
