/*
 * Links an activity to a measure type by their ids; the type is resolved through the data cache by
 * primary key, the activity through the cache's loaded rows on this row's Connection, and a delete
 * is remembered in IsDeleted.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Measures
{
    /// <summary>A measure type (a training, an instruction, ...) an activity counts as (table MeasureTypesInActivities).</summary>
    [ts_Table("MeasureTypesInActivityId", "MeasureTypesInActivities", "MeasureTypesInActivity")]
    public class ts_DataMeasureTypesInActivity : ts_DataBase
    {
        public int MeasureTypesInActivityId => Get<int>("MeasureTypesInActivityId");
        public int MeasureTypeId { get => Get<int>("MeasureTypeId"); set => Set("MeasureTypeId", value); }
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }

        public ts_DataMeasureType MeasureType
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataMeasureType_C, ts_DataMeasureType>(MeasureTypeId);
            // Only the id is written, so the next read resolves the type anew.
            set => MeasureTypeId = value.MeasureTypeId;
        }

        public Dispo.ts_DataActivity Activity
        {
            get => ts_evt.DataCache.GetLoadedRow<Dispo.ts_DataActivity_C, Dispo.ts_DataActivity>(Connection, ActivityId);
            set => ActivityId = value.ActivityId;
        }

        /// <summary>Whether the link was deleted.</summary>
        public bool IsDeleted { get; private set; }
        public override bool Delete()
        {
            var deleted = base.Delete();
            // The flag only ever turns on: after a successful delete it stays true even if a later
            // call returns false.
            IsDeleted |= deleted;
            return deleted;
        }
    }
}
