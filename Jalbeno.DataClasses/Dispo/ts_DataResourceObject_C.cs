/*
 * Loads resource objects and chooses, for each row, which subclass to create. The choice comes
 * from the category of the row's resource type, which is found by looking up the resource in the
 * shared data cache. When no category matches, the plain resource object class is created.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceObject_C : ts_DataBase_C<ts_DataResourceObject>
    {
        public ts_DataResourceObject_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceObject_C(TsDBA connection, int resourceObjectId) : base(connection, resourceObjectId) { }

        /// <summary>An object is read as the class of its resource type's category (note, instrument, case, miscellaneous).</summary>
        protected override ts_DataResourceObject Create(System.Data.IDataRecord record)
        {
            var resourceId = record["ResourceId"];
            // A null ResourceId column means there is no resource. Otherwise the resource is
            // fetched from the cache by the id converted to an int.
            var resource = resourceId is System.DBNull ? null : Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResource_C, ts_DataResource>(System.Convert.ToInt32(resourceId));
            // A missing resource, type or category makes this value null, which falls to the
            // default case and a plain object.
            switch (resource?.ResourceType?.ResourceTypeCategory?.Category)
            {
                case ResourceTypeCategory.Note: return new ts_DataNoteResourceObject();
                case ResourceTypeCategory.Instrument: return new ts_DataInstrumentResourceObject();
                case ResourceTypeCategory.Case: return new ts_DataCaseResourceObject();
                case ResourceTypeCategory.Miscellaneous: return new ts_DataMiscellaneousResourceObject();
                default: return new ts_DataResourceObject();
            }
        }
    }
}
