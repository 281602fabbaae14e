/*
 * Links one activity type to one owner group that may write its activities. The type reads these
 * rows per type, and their owner groups drive its write-permission check.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>An owner group allowed to write activities of an activity type (table ActivityTypeGroups).</summary>
    [ts_Table("ActivityTypeGroupId", "ActivityTypeGroups", "ActivityTypeGroup")]
    public class ts_DataActivityTypeGroup : ts_DataBase
    {
        public int ActivityTypeGroupId => Get<int>("ActivityTypeGroupId");
        public int ActivityTypeId { get => Get<int>("ActivityTypeId"); set => Set("ActivityTypeId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        /// <summary>
        /// Null when the cache has no such group; OwnerGroups drops those rows.
        /// </summary>
        public Security.ts_DataOwnerGroup OwnerGroup => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Security.ts_DataOwnerGroup_C, Security.ts_DataOwnerGroup>(OwnerGroupId);
    }
}
