/*
 * Maps the same ResourceInContainers table and key as ts_DataResourceInContainer. It exposes only
 * the key and the two link ids, with no note, no count and no lookups.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A resource object placed in a resource container (table ResourceInContainers).</summary>
    [ts_Table("ResourceInContainerId", "ResourceInContainers", "ResourceInContainer")]
    public class ts_DataResourceObjectContainer : ts_DataBase
    {
        public int ResourceInContainerId => Get<int>("ResourceInContainerId");
        public int ResourceContainerId { get => Get<int>("ResourceContainerId"); set => Set("ResourceContainerId", value); }
        public int ResourceId { get => Get<int>("ResourceId"); set => Set("ResourceId", value); }
    }
}
