/*
 * A kind of audition with a name, an owner group and an inactive flag. ts_DataAudition finds it
 * through the data cache by AuditionTypeId.
 */
namespace Jalbeno.DataClasses
{
    /// <summary>A kind of audition (table AuditionTypes).</summary>
    [ts_Table("AuditionTypeId", "AuditionTypes", "AuditionType")]
    public class ts_DataAuditionType : ts_DataBase
    {
        public int AuditionTypeId => Get<int>("AuditionTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        /// <summary>
        /// Null when the row holds no name.
        /// </summary>
        public override string ToString() => Name;
    }
}
