/*
 * Reads resources through the base collection and picks each row's object type from its resource
 * type: a type whose category is Note gives a ts_DataNoteResource, and any other type gives a
 * plain ts_DataResource.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResource_C : ts_DataBase_C<ts_DataResource>
    {
        public ts_DataResource_C(TsDBA connection) : base(connection) { }
        public ts_DataResource_C(TsDBA connection, int resourceId) : base(connection, resourceId) { }

        /// <summary>A resource of a note type is read as ts_DataNoteResource.</summary>
        protected override ts_DataResource Create(System.Data.IDataRecord record)
        {
            var typeId = record["ResourceTypeId"];
            // A null ResourceTypeId, or an id the data cache does not hold, gives no type, so the
            // row becomes a plain resource.
            var type = typeId is System.DBNull ? null : Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceType_C, ts_DataResourceType>(System.Convert.ToInt32(typeId));
            return type?.ResourceTypeCategory?.Category == ResourceTypeCategory.Note ? new ts_DataNoteResource() : new ts_DataResource();
        }
        public ts_DataResource_C(TsDBA connection, ResourceFilter filter) : base(connection, filter, null) { }
    }
}
