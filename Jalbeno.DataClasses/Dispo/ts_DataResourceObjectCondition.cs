/*
 * Maps one condition row with a long and a short name. A resource object points to it through a
 * nullable condition id and resolves it from the data cache.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A condition a resource piece can be in (table ResourceObjectConditions).</summary>
    [ts_Table("ResourceObjectConditionId", "ResourceObjectConditions", "ResourceObjectCondition")]
    public class ts_DataResourceObjectCondition : ts_DataBase
    {
        public int ResourceObjectConditionId => Get<int>("ResourceObjectConditionId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }

        public override string ToString() => Name;
    }
}
