/*
 * Maps one resource type row: its names, sort order, special flag and category id. The category is
 * resolved from the data cache on each read.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A type of resource (score, violin, costume part, ...) (table ResourceTypes).</summary>
    [ts_Table("ResourceTypeId", "ResourceTypes", "ResourceType")]
    public class ts_DataResourceType : ts_DataBase
    {
        public int ResourceTypeId => Get<int>("ResourceTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public bool IsSpecial { get => Get<bool>("IsSpecial"); set => Set("IsSpecial", value); }
        public int ResourceTypeCategoryId { get => Get<int>("ResourceTypeCategoryId"); set => Set("ResourceTypeCategoryId", value); }
        /// <summary>
        /// ts_DataResourceObject_C reads this category's Category to decide which object subclass
        /// to create, so changing a type's category changes how its objects are loaded.
        /// </summary>
        public ts_DataResourceTypeCategory ResourceTypeCategory
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceTypeCategory_C, ts_DataResourceTypeCategory>(ResourceTypeCategoryId);

        public override string ToString() => Name;
    }
}
