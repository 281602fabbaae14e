/*
 * Link row between an activity type and a resource type that holds only the two keys. The activity
 * type reads these rows per type, or returns an empty list while it is new.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A resource type activities of a type use (table ActivityTypeResourceTypes).</summary>
    [ts_Table("ActivityTypeResourceTypeId", "ActivityTypeResourceTypes", "ActivityTypeResourceType")]
    public class ts_DataActivityTypeResourceType : ts_DataBase
    {
        public int ActivityTypeResourceTypeId => Get<int>("ActivityTypeResourceTypeId");
        public int ActivityTypeId { get => Get<int>("ActivityTypeId"); set => Set("ActivityTypeId", value); }
        public int ResourceTypeId { get => Get<int>("ResourceTypeId"); set => Set("ResourceTypeId", value); }
    }
}
