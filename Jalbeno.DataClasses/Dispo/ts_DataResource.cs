using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A resource (an instrument, a prop, a room part, ...) of a resource type; its single pieces are ts_DataResourceObject (table Resources).</summary>
    [ts_Table("ResourceId", "Resources", "Resource")]
    public class ts_DataResource : ts_DataBase
    {
        public int ResourceId => Get<int>("ResourceId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int ResourceTypeId { get => Get<int>("ResourceTypeId"); set => Set("ResourceTypeId", value); }
        /// <summary>How many pieces of the resource there are.</summary>
        public int Count { get => Get<int>("Count"); set => Set("Count", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int? LocationId { get => Get<int?>("LocationId"); set => Set("LocationId", value); }
        public int? ResourceContainerId { get => Get<int?>("ResourceContainerId"); set => Set("ResourceContainerId", value); }
        public int? WorkVersionId { get => Get<int?>("WorkVersionId"); set => Set("WorkVersionId", value); }

        public ts_DataLocation Location => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(LocationId);

        public override string ToString() => Name;
    }
}
