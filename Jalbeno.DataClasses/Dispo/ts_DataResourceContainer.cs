/*
 * Models a resource container row together with its related rows. Plain columns are read and
 * written through Get and Set. Role, location, work version and owner group are looked up in the
 * shared data cache by their key columns. The person copies and the part designs are read from the
 * database on each access and are not cached. For a container that is still new, both give empty
 * lists without querying.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A container of resources, e.g. a costume (table ResourceContainers).</summary>
    [ts_Table("ResourceContainerId", "ResourceContainers", "ResourceContainer")]
    public class ts_DataResourceContainer : ts_DataBase
    {
        /// <summary>
        /// Primary key; read only.
        /// </summary>
        public int ResourceContainerId => Get<int>("ResourceContainerId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>
        /// Not nullable, unlike the other link keys, so every container names an owner group.
        /// </summary>
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }

        public override string ToString() => Name;

        /// <summary>
        /// Optional link; Role resolves it through the cache.
        /// </summary>
        public int? RoleId { get => Get<int?>("RoleId"); set => Set("RoleId", value); }
        public int? LocationId { get => Get<int?>("LocationId"); set => Set("LocationId", value); }
        public int? WorkVersionId { get => Get<int?>("WorkVersionId"); set => Set("WorkVersionId", value); }
        /// <summary>
        /// Read again on each access, so it follows any change to RoleId.
        /// </summary>
        public ts_DataRole Role => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRole_C, ts_DataRole>(RoleId);
        public ts_DataLocation Location => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(LocationId);
        public ts_DataWorkVersion WorkVersion => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkVersion_C, ts_DataWorkVersion>(WorkVersionId);
        /// <summary>
        /// Resolved from the required OwnerGroupId.
        /// </summary>
        public Security.ts_DataOwnerGroup Owner => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Security.ts_DataOwnerGroup_C, Security.ts_DataOwnerGroup>(OwnerGroupId);
        /// <summary>The copies made of the container for persons (a costume per singer, say).</summary>
        public System.Collections.Generic.IList<ts_DataResourceObjectPersons> ResourceObjectContainer => IsNew ? new System.Collections.Generic.List<ts_DataResourceObjectPersons>()
            : new ts_DataResourceObjectPersons_C(Connection ?? Global.ts_evt.aktConnection, this);
        /// <summary>
        /// Another name for ResourceObjectContainer. Each read builds a new collection, so a second
        /// read does not return the same list instance and changes made to one list do not show in
        /// the next.
        /// </summary>
        public System.Collections.Generic.IList<ts_DataResourceObjectPersons> CostumesPartsByPerson => ResourceObjectContainer;
        /// <summary>The resources the container is made of (the parts of a costume design).</summary>
        public System.Collections.Generic.IList<ts_DataResourceInContainer> CostumePartDesigns => IsNew ? new System.Collections.Generic.List<ts_DataResourceInContainer>()
            : new ts_DataResourceInContainer_C(Connection ?? Global.ts_evt.aktConnection, this);
    }
}
