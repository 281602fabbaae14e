using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A resource that is part of a resource container, e.g. a costume part of a costume design (table ResourceInContainers).</summary>
    [ts_Table("ResourceInContainerId", "ResourceInContainers", "ResourceInContainer")]
    public class ts_DataResourceInContainer : ts_DataBase
    {
        public int ResourceInContainerId => Get<int>("ResourceInContainerId");
        public int ResourceContainerId { get => Get<int>("ResourceContainerId"); set => Set("ResourceContainerId", value); }
        public int ResourceId { get => Get<int>("ResourceId"); set => Set("ResourceId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>How many of the resource the container holds.</summary>
        public double? ResourceCount { get => Get<double?>("ResourceCount"); set => Set("ResourceCount", value); }
        public ResourceCreationBy CreationBy { get => Get<ResourceCreationBy>("CreationBy"); set => Set("CreationBy", (byte)value); }

        public ts_DataResourceContainer ResourceContainer => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceContainer_C, ts_DataResourceContainer>(ResourceContainerId);
        public ts_DataResource Resource => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResource_C, ts_DataResource>(ResourceId);

        /// <summary>The names of the other containers (costumes) the same resource is part of, separated by ", ".</summary>
        public string UsedInOtherCostumes => IsNew ? string.Empty : string.Join(", ",
            new ts_DataResourceInContainer_C(Connection ?? ts_evt.aktConnection, Resource ?? new ts_DataResource())
                .Where(n => n.ResourceContainerId != ResourceContainerId).Select(n => n.ResourceContainer?.Name).Where(n => n != null).Distinct());
    }
}
