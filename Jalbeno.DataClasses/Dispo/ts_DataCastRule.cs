/*
 * Row of the CastRules table, with each column read and written through the base class's column
 * accessors by name. ActivityType and RoleType look up the referenced records in the shared data
 * cache by the stored ids on every read, so changing an id changes what they return.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>How roles of a role type (task area) are cast for activities of an activity type (table CastRules).</summary>
    [ts_Table("CastRuleId", "CastRules", "CastRule")]
    public class ts_DataCastRule : ts_DataBase
    {
        /// <summary>
        /// Read-only: this class never sets the key.
        /// </summary>
        public int CastRuleId => Get<int>("CastRuleId");
        public int ActivityTypeId { get => Get<int>("ActivityTypeId"); set => Set("ActivityTypeId", value); }
        public int RoleTypeId { get => Get<int>("RoleTypeId"); set => Set("RoleTypeId", value); }
        public bool AutoCast { get => Get<bool>("AutoCast"); set => Set("AutoCast", value); }
        /// <summary>Roles of the type must be cast for the activity.</summary>
        public bool IsMandatory { get => Get<bool>("IsMandatory"); set => Set("IsMandatory", value); }
        public bool CheckBasicCastOverlapping { get => Get<bool>("CheckBasicCastOverlapping"); set => Set("CheckBasicCastOverlapping", value); }
        /// <summary>
        /// Nullable, unlike the two minute columns below, so an empty column reads as null rather
        /// than zero.
        /// </summary>
        public short? MarkVacantCastDaysBefore { get => Get<short?>("MarkVacantCastDaysBefore"); set => Set("MarkVacantCastDaysBefore", value); }
        public short PreparationMinutes { get => Get<short>("PreparationMinutes"); set => Set("PreparationMinutes", value); }
        public short PostProcessingMinutes { get => Get<short>("PostProcessingMinutes"); set => Set("PostProcessingMinutes", value); }

        public ts_DataActivityType ActivityType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeId);
        public ts_DataRoleType RoleType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleType_C, ts_DataRoleType>(RoleTypeId);
    }
}
