/*
 * Maps a row of the Resources table to properties read and written by column name through Get and
 * Set. Related rows (location, type, work version, container, owner group) are looked up by their
 * keys through ts_evt.DataCache on each access, so changing a key property changes what these
 * return. Field values are read once into a dictionary kept in m_fieldData, which
 * GetFieldsDescription formats, while block periods are queried again on every access. A new,
 * unsaved resource gets empty collections instead of a query, and a resource without its own
 * connection reads through ts_evt.aktConnection.
 */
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

        public ts_DataResourceType ResourceType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceType_C, ts_DataResourceType>(ResourceTypeId);
        public ts_DataWorkVersion WorkVersion => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkVersion_C, ts_DataWorkVersion>(WorkVersionId);
        public ts_DataResourceContainer ResourceContainer => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceContainer_C, ts_DataResourceContainer>(ResourceContainerId);
        public int OwnerId => OwnerGroupId;
        public Security.ts_DataOwnerGroup Owner => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Security.ts_DataOwnerGroup_C, Security.ts_DataOwnerGroup>(OwnerGroupId);
        /// <summary>The fee for lending the resource.</summary>
        public decimal? RentalFee { get => Get<decimal?>("RentalFee"); set => Set("RentalFee", value); }

        /// <summary>
        /// Filled on the first access to FieldData and then kept, so rows added to the table later
        /// are not seen through this instance. DistinctBy keeps only the first row of each field
        /// type, so two rows for one type do not make ToDictionary throw on a duplicate key. For
        /// example, rows for types 3, 3 and 5 give the keys 3 and 5.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, ts_DataResourceFieldData> m_fieldData;
        /// <summary>The resource's field values by field type, read on first use.</summary>
        public System.Collections.Generic.Dictionary<int, ts_DataResourceFieldData> FieldData => m_fieldData ??= IsNew ? new System.Collections.Generic.Dictionary<int, ts_DataResourceFieldData>()
            : System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.DistinctBy(new ts_DataResourceFieldData_C(Connection ?? ts_evt.aktConnection, this), n => n.ResourceFieldTypeId), n => n.ResourceFieldTypeId);
        /// <summary>The filled fields as "name: value", separated by ", ", in the fields' order.</summary>
        public string GetFieldsDescription() => ResourceFieldTypeExtensions.Describe(FieldData.Values);

        /// <summary>The periods tours block the resource.</summary>
        public System.Collections.Generic.IList<ts_DataResourceBlockPeriod> BlockPeriods => IsNew ? new System.Collections.Generic.List<ts_DataResourceBlockPeriod>()
            : new ts_DataResourceBlockPeriod_C(Connection ?? ts_evt.aktConnection, this);
        /// <summary>
        /// Shows the same text as ToString, the Name.
        /// </summary>
        public string DisplayValue => Name;
    }
}
