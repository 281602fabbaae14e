namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A container of resources, e.g. a costume (table ResourceContainers).</summary>
    [ts_Table("ResourceContainerId", "ResourceContainers", "ResourceContainer")]
    public class ts_DataResourceContainer : ts_DataBase
    {
        public int ResourceContainerId => Get<int>("ResourceContainerId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }

        public override string ToString() => Name;
    }
}
