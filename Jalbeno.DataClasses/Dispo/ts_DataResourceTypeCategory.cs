namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A category of resource types; its CategoryId says which kind of resource (notes, instruments, ...) its types hold (table ResourceTypeCategories).</summary>
    [ts_Table("ResourceTypeCategoryId", "ResourceTypeCategories", "ResourceTypeCategory")]
    public class ts_DataResourceTypeCategory : ts_DataBase
    {
        public int ResourceTypeCategoryId => Get<int>("ResourceTypeCategoryId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public ResourceTypeCategory Category { get => Get<ResourceTypeCategory>("CategoryId"); set => Set("CategoryId", (byte)value); }

        public override string ToString() => Name;
    }
}
